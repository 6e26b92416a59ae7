/*
 * Flags itself busy while a collider enters its trigger, clears the flag on any exit, and draws a
 * wire sphere while busy.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	public float TasmaSpeed;
	public bool busy=false;


	void OnTriggerEnter(Collider other) {
		busy=true;

	}

	void OnTriggerExit(Collider other) {
		busy=false;
		
	}

	void OnDrawGizmos() {
		if (busy)
			Gizmos.DrawWireSphere(transform.position,0.5f);

	}

}
