/*
 * On trigger entry, unregisters the entering object from whichever game status singletons
 * currently exist.
 */
using UnityEngine;

public class PuszkaKiller : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(GameStatusTA.instance){
			GameStatusTA.instance.UnregisterPuszka(other.gameObject);
		}
		if(GameStatusNormal.instance){
			GameStatusNormal.instance.UnregisterPuszka(other.gameObject);
		}
	}
}
