using UnityEngine;

public class Tasma : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Moves the belt left one unit a (scaled) second, times the current belt speed bonus.
	transform.Translate(Vector3.left*Time.deltaTime*GameStatusTA.instance.tasmy_speed);
	}
}
