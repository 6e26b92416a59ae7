using UnityEngine;

public class Tasma : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Moves the belt left at a rate scaled by the current belt speed bonus.
	transform.Translate(Vector3.left*Time.deltaTime*0.01f*GameStatusTA.instance.tasmy_speed);
	}
}
