using UnityEngine;

/// <summary>
/// Menu ball thrower: a swipe that starts in the bottom fifth of the screen aims the shot, and the
/// hold time sets its speed.
/// </summary>
public class SwipeControlMENU : MonoBehaviour
{
	public static SwipeControlMENU instance; 
	
	// stan sterowania
	bool button_down;

	// zmienna potrzebna do szybkiego nadpisania pozycj kuli na czas klikniecia
	Vector3 prev_pos;

	// pozycja myszki na ekranie, tylko lewy gorny rog
	Vector3 finger_start, finger_end, Kierunek1;

	public float 
	// potrzebne do rozdzielenia parabole strzalu przy swipe gorna lewo - dolna prawo jest inaczej interpretowana niz drugi w prost
		PredkoscMinimalna = 16f,
		MnoznikPredkosci = 34f,
		MnoznikPrawoLewoPolozenia = 4f,
		MnoznikPrawoLewoStrzalu = 0.2f;

	float Sila;
	
	// ----------------
	
	// uzywane by nie powtarzac shoot-a
	GameObject pocisk;
	
	public PilkaNaBlacie KulkaNaBlacie;
	
	// pocisk i metoda wystrzalu (armata albo bez)
	public GameObject Bullet;

	// timeout responsywnosci
	float respawn_timer = 0;

	// detekcja gestu
	float timer;
	
	// fizyka strzalu artylerii
	public AnimationCurve Converter;
	Vector3 armata_orginal;		// x
	
	float d_predkosc;
	float d_wysokosc;

	// czas miedzy wrzucaniem kulek
	float block_throw_timer = 0;
	
	// dla tutoriala
	public Camera GUICamera;
	public GameObject Tutorial;
	bool abort_tutorial = false;

	/// <summary>
	/// The shot direction, rebuilt on every throw.
	/// </summary>
	Vector3 dir = Vector3.zero;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		armata_orginal = gameObject.transform.position;
		
		KulkaNaBlacie.RespawnBall(1.5f);

		Invoke("RunTutorial", 10f);
	}

	/// <summary>
	/// Points out the ball every 7 s after 10 s of idling, until the first throw.
	/// </summary>
	void RunTutorial() {
	if(abort_tutorial) return;

		Vector3 worldPos = Camera.main.WorldToScreenPoint(KulkaNaBlacie.transform.position);
		
		GameObject inst = (GameObject)Instantiate(Tutorial);

		// Turns the ball's position on screen into GUI camera space so the hint lies over the
		// ball.
		worldPos = GUICamera.ScreenToWorldPoint(worldPos);

		worldPos.z = 1f;
		inst.transform.position = worldPos;

		Invoke("RunTutorial", 7.0f);
	}

	
	void Update ()	{ 
		if(CommonStatus.instance.block){
			return;
		}
		
		// zapobieganie spamowanie kulek w rozgrywce
		if(block_throw_timer > 0){
			block_throw_timer -= Time.deltaTime;
			return;
		}

		if(Input.GetMouseButtonDown(0)){
			Vector3 pos = Input.mousePosition;
			pos.x /= Screen.width;
			pos.y /= Screen.height;
			
			// Only a press in the bottom 20% of the screen starts a swipe.
			if(pos.y < 0.2f){			// zwieksz mozliwe tapanie

				button_down = true;
				timer = Time.time;
			}
		}
		
		if(Input.GetMouseButton(0)){
			if(button_down){
				Vector3 curr_pos = Input.mousePosition;
				curr_pos.x /= Screen.width;
				curr_pos.y /= Screen.height;
				
				RaycastHit hit = new RaycastHit();

				// przy kazdej zmianie boxa, uklad wsporzednych zmienia sie i trafiamy nie tam gdzie trzeba :-/ - wrzucamy raycast na boxa
				if(collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 10f)){
					this.KulkaNaBlacie.Move(hit.point);
	
					Vector3 pos;
					pos = armata_orginal;
					pos.x = hit.point.x;
					
					this.transform.position = pos; 
					
					// While the finger stays on the pad the swipe start and the timer keep
					// resetting; the swipe counts from where it leaves the pad.
					finger_start = curr_pos;
					
					// finger_end below takes this height too; only the swipe's x sets the aim.
					curr_pos.y = -0.4f;
					timer = Time.time;
				}

				finger_end = curr_pos;

			} // button down
		}
		
		if(Input.GetMouseButtonUp(0) && button_down){
			button_down = false;

			Vector3 pos = Input.mousePosition;
			pos.y /= Screen.height;
			
			// Releases inside the bottom 20% do not throw, so a tap only moves the ball.
			if(pos.y > 0.2f &&			// zwieksz mozliwe tapanie
				pos.y > 0.2f){

				Sila = 0;
				
				Kierunek1 = finger_start - finger_end;

				Sila = Vector3.Distance(finger_start, finger_end);
				
				float martwapodnies = pos.y - 0.2f;				

				Sila = Time.time - timer;
				// Shorter hold makes a faster throw: 0.2 s or less gives 1 and 1.2 s or more gives
				// 0. With the default fields, 0.7 s gives 0.5, so speed = 0.5*34+16 = 33.
				Sila = 1f- ( (Mathf.Clamp(Sila, 0.2f, 1.2f) - 0.2f) / 1f);
//-------------------

// stary sposob z uzyciem swipe control
				float predkosc;
				// The sideways aim mixes the thrower's offset from its start with the horizontal
				// swipe.
				float przesuni = (this.transform.position.x-armata_orginal.x)*0.09f;

				dir.x = (przesuni)-Kierunek1.x*MnoznikPrawoLewoStrzalu;
				dir.y = 0f;
				dir.z = 1f;
				dir.Normalize();

				predkosc = Sila*MnoznikPredkosci + PredkoscMinimalna;
				
				predkosc = Mathf.Clamp(predkosc, PredkoscMinimalna, 200f);

				float kat=0;
				// The first 0.1 above the release line adds no lift.
				martwapodnies -= 0.1f;

				kat = Converter.Evaluate(predkosc);
				// Release height adds up to 13.5 degrees: a release 0.5 above the line adds
				// (0.5-0.3)/0.8*13.5, about 3.4 degrees.
				kat += Mathf.Clamp(martwapodnies, 0f, 0.8f)/0.8f*13.5f;

				// Negative angle about the x axis raises the flat direction upward by kat degrees.
				dir = Quaternion.AngleAxis(-kat, Vector3.right) * dir;
				dir *=  predkosc;

				pocisk = (GameObject)Instantiate(Bullet);

				pocisk.SetActiveRecursively(true);

				pocisk.rigidbody.velocity = dir;
				pocisk.transform.position = this.transform.position; 

				KulkaNaBlacie.RespawnBall(1.6f);

				block_throw_timer = 1.6f;

				abort_tutorial = true;
			} // put svipe to not counted are
		}
	} // end update
}
