/*
 * Draws a line from a pressed point to the current pointer, stored relative to this object, whose
 * far end fades in as the drag lengthens. UpdateStartPos must run first to anchor and show the
 * line. Release then fades it out over real time and hides it.
 */
using UnityEngine;

public class Strzalka : MonoBehaviour {

	public LineRenderer linia;

	Vector3 start, end;
	float blend;
	Color c_start,c_end;

	public Camera GUICamera;

	void Start(){
		c_start=Color.white;
		c_start.a=0;
		c_end=Color.white;
	}

	public void UpdateStartPos() {

		Vector3 mpos=GUICamera.ScreenToWorldPoint(Input.mousePosition); 
		mpos.y=-4;
		mpos.z=4;
		linia.SetPosition(0, (mpos-transform.position ));
		linia.SetPosition(1, (mpos-transform.position ));
		start=mpos-transform.position;
		blend=0;
		c_end.a=blend;
		
		linia.SetColors(c_start,c_end);
	
		linia.enabled=true;
		release_timer=-1;

	}
	
	public void UpdateEndPos() {
	  
		Vector3 pos = GUICamera.ScreenToWorldPoint(Input.mousePosition);
		pos.z=4;
		linia.SetPosition(1,  ( pos-transform.position) ); 
		end=pos-transform.position;
		// Alpha is 0 up to a drag of 2.4 units, 0.5 at 3.9 and full from 5.4.
		blend =Mathf.Clamp01(Vector3.Distance(start,end)/3-0.8f);
		c_end.a=blend;
		linia.SetColors(c_start,c_end);
	}

	float release_timer;
	public void Release() {

		release_timer=1.5f;
	}

	void Update() {
		if (release_timer>0) {
		release_timer-=Time.deltaTime/Time.timeScale;
			// The fade starts at 0.7 s remaining and ends with the line hidden below 0.
			if (release_timer<0.7f) {
				blend=release_timer;
				c_end.a=blend;
				linia.SetColors(c_start,c_end);
			}
			if (release_timer<0) linia.enabled=false;

		}
	}
}
