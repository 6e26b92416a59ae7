using UnityEngine;

/// <summary>
/// Holds objects to disable; Start performs nothing with them.
/// </summary>
public class AndroidLOD : MonoBehaviour {

	public GameObject[] DisableMe;
	
	// Use this for initialization
	void Start () {
	
	}
	
}
