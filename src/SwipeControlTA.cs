/*
 * Turns a drag that starts in the bottom fifth of the screen into a thrown Bullet. While the drag
 * is held, a ray against this object's collider moves the launcher along x and moves the table
 * ball. A release above that band fires the Bullet with a speed from how recently the ray last hit
 * and a tilt from the release height. Input is then blocked for 0.6 seconds while the ball
 * respawns.
 */
using UnityEngine;

public class SwipeControlTA : MonoBehaviour {

	public static SwipeControlTA instance;

	Vector3 dir=Vector3.zero;

	public float PredkoscMinimalna=16;
	public float MnoznikPredkosci=34;
	public float MnoznikPrawoLewoPolozenia=4;
	public float MnoznikPrawoLewoStrzalu=0.2f;

	bool button_down=false;
	Vector3 prev_pos;
	Vector3 Kierunek1;
	float Sila;

	GameObject pocisk;
	public PilkaNaBlacie KulkaNaBlacie;
	public GameObject Bullet;
	

	
	
	void Awake() {
		instance=this;

}

	float respawn_timer;
	float timer;
	public AnimationCurve Converter;


	Vector3 finger_start, finger_end;

	Vector3 armata_orginal;

	float d_predkosc;
	float d_wysokosc;
	
	void Start() {
		armata_orginal=gameObject.transform.position;
		KulkaNaBlacie.RespawnBall(0);
	}

	float block_throw_timer=0;


	void Update () {

		if (block_throw_timer>0) {
			block_throw_timer-=Time.deltaTime;
			return;}
		if(Input.GetMouseButtonDown(0)) {
			Vector3 m_down=Input.mousePosition; 
			m_down.x/=Screen.width; m_down.y/=Screen.height;
			if (m_down.y<0.2f) {
			button_down=true; 
			timer=Time.time; 

			}

		}
		if (Input.GetMouseButton(0) && button_down) {

			
					
			
			Vector3 m_down=Input.mousePosition; 
			m_down.x/=Screen.width; m_down.y/=Screen.height;
			RaycastHit hit_r; hit_r=new RaycastHit();
			 if (collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit_r,10)) {

				KulkaNaBlacie.Move(hit_r.point);
				Vector3 pos=armata_orginal;
				pos.x=hit_r.point.x;
				transform.position=pos;
				finger_start=m_down;
				m_down.y=-0.4f;
				timer=Time.time;
			}
			// When the ray misses, only finger_end follows the pointer, so finger_start minus
			// finger_end holds the sideways drift since the last hit and skews the shot.
			finger_end=m_down;
		
			

		}
		if(Input.GetMouseButtonUp(0) && button_down) {
			button_down=false;
			Vector3 m_up=Input.mousePosition;
			m_up.y/=Screen.height;
			if (m_up.y>0.2f) {
				Sila=0;
			Kierunek1=(finger_start-finger_end);

			Sila=Vector3.Distance(finger_start,finger_end);

			float strzal_gora=m_up.y-0.2f;

			Sila=Time.time-timer;
			// timer resets on each ray hit, so 0.2 s or less since then gives 1, 0.7 s gives 0.5,
			// and 1.2 s or more gives 0.
			Sila=1-(Mathf.Clamp(Sila,0.2f,1.2f)-0.2f)/1;

			// Moving the launcher off its start x angles the shot the same way, at 0.09 per unit.
			float strzal_lewoprawo=(transform.position.x-armata_orginal.x)*0.09f;

			dir.x=strzal_lewoprawo-Kierunek1.x*MnoznikPrawoLewoStrzalu;
			dir.y=0;
			dir.z=1;

			dir.Normalize();
			// With the defaults, speed ranges from 16 to 50.
			float predkosc=Sila*MnoznikPredkosci+PredkoscMinimalna;
			predkosc=Mathf.Clamp(predkosc,PredkoscMinimalna,200);
			float gora=0;
			
			strzal_gora-=0.1f;
			gora=Converter.Evaluate(predkosc);
				
				// Release height adds tilt: with 0.3 subtracted in total, y 0.5 adds 3.375 degrees
				// and the top of the screen about 11.8.
				gora+=Mathf.Clamp(strzal_gora,0,0.8f)/0.8f*13.5f;

			// A negative angle about the right axis pitches the forward direction upward.
			dir=Quaternion.AngleAxis(-gora,Vector3.right)*dir;

			dir*=predkosc;
			pocisk=(GameObject)Instantiate(Bullet);
			pocisk.rigidbody.velocity=dir;
			pocisk.transform.position=transform.position;	
			pocisk.transform.Rotate(Random.onUnitSphere,Random.value*300);
			KulkaNaBlacie.RespawnBall(0.6f);
			block_throw_timer=0.6f;
			}
		}


	}
}
