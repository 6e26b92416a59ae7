/*
 * Every LateUpdate sets the local scale to the scale captured in Start times scale, overriding
 * other scale changes; killMe removes just this component.
 */
using UnityEngine;

public class AnimScale : MonoBehaviour {

	
	Vector3 org_scale;
	public float scale=0.01f;
	
	void Awake() {
		
	}
	

	void Start () {
		org_scale=transform.localScale;
	}

	void LateUpdate () {
		transform.localScale=org_scale*scale;
	}

	public void killMe() {
		Destroy(this);
	}


}
