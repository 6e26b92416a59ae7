// Scene 0, start-up: the loader, the kept music object with the language table, the game services
// wrapper, the title texture and the news server client.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The language table: key, notes, then one column for each language from ENGLISH on, in
	/// LocalizationManager.ELanguageID order (only English and Polish are filled here).
	/// </summary>
	static readonly string[][] Texts = {
		new[] { "ID_SYS_006", "loading title", "Loading", "Wczytywanie" },
		new[] { "ID_SYS_007", "loading message", "Please wait...", "Prosze czekac..." },
		new[] { "ID_SYS_009", "alert button", "OK", "OK" },
		new[] { "ID_SYS_011", "offline alert", "No internet connection!", "Brak polaczenia z internetem!" },
		new[] { "ID_MENU_001", "menu hint", "Throw the ball at a block", "Rzuc pilka w klocek" },
	};

	static void StartUp()
	{
		Make("Loader", Vector3.zero, typeof(Loader));

		GameObject music = Make("Music", Vector3.zero, typeof(AudioSource), typeof(DontDestroy));
		music.audio.Play();
		LocalizationManager lm = music.AddComponent<LocalizationManager>();
		lm._LanguagesData = new LocalizationManager.LanguageData[0];
		lm._TextureText = new LocalizationManager.TextureRow[0];
		lm._Text = Array.ConvertAll(Texts, r => new LocalizationManager.Row { _Columns = r });

		Make("GameCenter", Vector3.zero, typeof(TGameCenterWrapper));

		GameObject title = Make("TitleTexture", Vector3.zero, typeof(GUITexture));
		TitleTexture tt = title.AddComponent<TitleTexture>();
		tt.splashTexture = new Texture2D(4, 4);

		IMG_serwer serwer = Make("IMG_serwer", Vector3.zero).AddComponent<IMG_serwer>();
		serwer.URL = new Uri(System.IO.Path.Combine(AppContext.BaseDirectory, "news", "version.txt")).AbsoluteUri;
	}
}
