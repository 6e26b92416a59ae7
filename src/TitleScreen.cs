/*
 * Runs a slow-motion attract loop. Every 2 scaled seconds, Respawn moves the camera to a random
 * offset, replaces the cans prefab and resets the ball; 0.1 s later, Fire throws the ball with a
 * random force mostly along z. Update drifts and re-aims the camera, and loads scene 1 when the
 * ReloadLevel preference is 1.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
	public GameObject Puszki;
	public GameObject Ball;
	public GameObject Lookat;
	
	Vector3 ball_start;
	Vector3 camera_start;
	
	Vector3 camera_dir;
	
	GameObject puszki_na_scenie = null;
	
	float delay;
	
	void Start(){
		// Invoke timing is scaled, so at 0.2 the 2 s repeat lasts 10 real seconds and the 0.1 s
		// fire delay lasts 0.5 s.
		Time.timeScale = 0.2f;
		
		this.ball_start = this.Ball.transform.position; 
		this.camera_start = UnityEngine.Camera.main.transform.position;
		
		InvokeRepeating("Respawn", 0f, 2f);

		GameStatusNormal.BallsNo = 5;
		GameStatusNormal.Points = 0;
		GameStatusNormal.Level = 0; 
		GameStatusNormal.Bonus = 1; 
	}
	
	//----
	
	void Update(){
		UnityEngine.Camera.main.transform.Translate(camera_dir);
		UnityEngine.Camera.main.transform.LookAt(Lookat.transform.position);
		
		if(PlayerPrefs.GetInt("ReloadLevel", 0) == 1){
			PlayerPrefs.SetInt("ReloadLevel", 0);
			
			Application.LoadLevel(1);
		}
	}
	
	//----
	
	void Respawn(){
		UnityEngine.Camera.main.transform.position = camera_start + new Vector3(Random.Range(-5f, 5f), Random.Range(-0.5f, 2.5f), 0f);
		UnityEngine.Camera.main.transform.LookAt(Lookat.transform.position);
		
		// Drift is at most 0.008 units per frame, kept in the x-y plane.
		camera_dir = Random.onUnitSphere*0.008f;
		camera_dir.z = 0f;
		
		if(puszki_na_scenie != null)
		Destroy(puszki_na_scenie);
		
		this.Ball.transform.position = this.ball_start + Random.insideUnitSphere*1.5f;
		Ball.rigidbody.velocity = Vector3.zero;
		
		puszki_na_scenie = (GameObject)Instantiate(Puszki);
		
		Invoke("Fire", 0.1f);
	}
	
	void Fire(){
		this.Ball.transform.position = this.ball_start + Random.insideUnitSphere*1.5f;
		Ball.rigidbody.velocity = Vector3.zero;
		
		Ball.rigidbody.AddForce(new Vector3(	Random.Range(-200f, 200f),
											Random.Range(-200f, 200f),
											Random.Range(5000f, 15000f)
											));
	}
}
