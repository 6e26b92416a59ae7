using UnityEngine;
using System.Collections;

/// <summary>
/// News server client made in the start-up scene and kept across loads. Once the game has
/// launched it reads the news version from URL and flags new news in the menu when that differs
/// from the version last seen.
/// </summary>
public class IMG_serwer : MonoBehaviour
{
	public static IMG_serwer instance;

	// wersja newsow na serwerze (PlayerPrefs "NewsVersion" trzyma ostatnio ogladana)
	public int version = 0;
	// plik z numerem wersji
	public string URL;

	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Loader raises the event without a null check, so this handler must be on it.
		Loader.EventGameLaunched += EvGameLaunched;
	}

	void OnDestroy(){
		Loader.EventGameLaunched -= EvGameLaunched;
	}

	void EvGameLaunched(){
		// offline - bez sprawdzania
		if(Application.internetReachability == NetworkReachability.NotReachable) return;

		StartCoroutine(CheckNews());
	}

	IEnumerator CheckNews(){
		WWW www = new WWW(URL);
		yield return www;

		int server_version;
		// A failed read or a reply that is not a number leaves everything as it was.
		if(!string.IsNullOrEmpty(www.error) || !int.TryParse(www.text.Trim(), out server_version)) yield break;

		version = server_version;
		if(version != PlayerPrefs.GetInt("NewsVersion", 0) && GameStatusMENU.instance){
			GameStatusMENU.instance.FlagNewNews = true;
		}
	}
}
