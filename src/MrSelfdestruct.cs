/*
 * Destroys its GameObject KillDelay seconds after Start runs.
 */
using UnityEngine;

public class MrSelfdestruct : MonoBehaviour {
	public float KillDelay;
	void Start () {
		Destroy(this.gameObject,KillDelay);
	}
}
