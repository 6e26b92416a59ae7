using UnityEngine;

/// <summary>
/// State shared by the scripts of one game scene: throw blocking, game over, the running mode's
/// status, and the HUD to hide when the game ends.
/// </summary>
public class CommonStatus : MonoBehaviour
{
	public static CommonStatus instance;
	// status trybu gry, ktory teraz dziala
	public static MonoBehaviour GameStatus;

	// blokada rzucania
	public bool block = false;
	public bool game_over = false;

	// elementy HUD chowane na koniec gry
	public GameObject[] GUI;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Stops every AudioSource in the scene, kept objects included.
	/// </summary>
	public void KillSounds(){
		foreach(AudioSource source in FindObjectsOfType(typeof(AudioSource))){
			source.Stop();
		}
	}

	public void HideGUI(){
		if(GUI == null) return;
		foreach(GameObject go in GUI){
			if(go) go.SetActiveRecursively(false);
		}
	}
}
