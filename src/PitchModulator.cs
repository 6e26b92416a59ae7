/*
 * Gives the attached audio a random pitch within 1 ± MaxDelta on Awake.
 */
using UnityEngine;

public class PitchModulator : MonoBehaviour {
	public float MaxDelta;
	void  Awake (){
	    audio.pitch = Random.Range( 1.0f-MaxDelta, 1.0f+MaxDelta);
	}
}
