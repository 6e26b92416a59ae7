/*
 * Survives the first scene load. It flags TitleScreen so the menu fades the title, waits 0.8 s,
 * freezes time, loads scene 1 asynchronously, raises EventGameLaunched, and destroys itself 0.5 s
 * later.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {

	public static System.Action EventGameLaunched;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		
		////localization
		string msg = LocalizationManager.singleton.GetText("ID_SYS_006");
		string msg2 = LocalizationManager.singleton.GetText("ID_SYS_007");
	
		PlayerPrefs.SetInt("TitleScreen", 1);
		Time.timeScale = 1f;
		
		StartCoroutine(LoadMenu());
	}

	IEnumerator LoadMenu(){
		yield return new WaitForSeconds(0.8f);

		// na estetyke stop :P
		Time.timeScale = 0f;

		// async task
		yield return Application.LoadLevelAsync(1);
		yield return 0;
		yield return new WaitForEndOfFrame();
		
		// Loaded event
		EventGameLaunched();
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(this.gameObject); 
	}
}
