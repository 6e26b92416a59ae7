/*
 * Keeps this object alive across scene loads, and after the application resumes from a pause it
 * restarts the attached audio only if that audio was playing when the pause began.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
	DontDestroyOnLoad(this);
	resume_audio=false;
	}
	
	bool resume_audio;
	
	void OnApplicationPause(bool pause) {
	
	
		if (pause) {
			if (audio && audio.isPlaying==true) resume_audio=true;
		} else {
				if (audio && resume_audio) {
					audio.Play ();
					resume_audio=false;
				}
		}
	}
}
