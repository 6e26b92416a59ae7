using UnityEngine;

/// <summary>
/// Both callbacks are empty; the component does nothing.
/// </summary>
public class OrientationStuff : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
