/*
 * Keeps the last touch-began coordinates and draws them as a screen label until TouchEnded,
 * reached by callers through the static instance set in Awake.
 */
using UnityEngine;


public class MacInputWraper : MonoBehaviour{
	public static MacInputWraper instance;

	bool touch;
	float px;
	float py;

	void Awake(){
		instance = this;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TouchBegan(float x, float y){
		touch = true;
		px = x;
		py = y;
	}

	public void TouchEnded(float x, float y){
		touch = false;
	}

	void OnGUI(){
		if (touch) {
			GUI.Label(new Rect (10, 10, 100, 100), px.ToString () + " , " + py.ToString ());
		}
	}
}
