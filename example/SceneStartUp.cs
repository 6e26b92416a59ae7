// Scene 0, start-up: the loader, the kept music object with the language table, the game services
// wrapper, the title texture and the news server client.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The language table: key, notes, then one column for each language from ENGLISH to PORTUGUESE, in
	/// LocalizationManager.ELanguageID order (the languages the device and the hotkeys can pick).
	/// </summary>
	static readonly string[][] Texts = {
		new[] { "ID_SYS_006", "loading title", "Loading", "Wczytywanie", "Caricamento", "Cargando", "Chargement", "Laden",
			"Загрузка", "読み込み中", "加载中", "로딩 중", "Carregando" },
		new[] { "ID_SYS_007", "loading message", "Please wait...", "Prosze czekac...", "Attendere...", "Espere...",
			"Patientez...", "Bitte warten...", "Подождите...", "お待ちください...", "请稍候...", "기다려 주세요...", "Aguarde..." },
		new[] { "ID_SYS_009", "alert button", "OK", "OK", "OK", "OK", "OK", "OK", "OK", "OK", "确定", "확인", "OK" },
		new[] { "ID_SYS_011", "offline alert", "No internet connection!", "Brak polaczenia z internetem!",
			"Nessuna connessione a internet!", "Sin conexion a internet!", "Pas de connexion internet !",
			"Keine Internetverbindung!", "Нет подключения к интернету!", "インターネット接続がありません！", "没有网络连接！",
			"인터넷 연결이 없습니다!", "Sem conexao a internet!" },
		new[] { "ID_MENU_001", "menu hint", "Throw the ball at a block", "Rzuc pilka w klocek", "Lancia la palla contro un blocco",
			"Lanza la pelota a un bloque", "Lance la balle sur un bloc", "Wirf den Ball auf einen Block", "Брось мяч в блок",
			"ボールをブロックに投げよう", "把球扔向方块", "블록에 공을 던지세요", "Jogue a bola num bloco" },
	};

	/// <summary>
	/// The languages whose labels take a font of their own (LocalizationTextMesh.UpdateFontAndMaterial).
	/// </summary>
	static readonly LocalizationManager.ELanguageID[] FontLanguages = {
		LocalizationManager.ELanguageID.POLISH, LocalizationManager.ELanguageID.RUSSIAN, LocalizationManager.ELanguageID.JAPANESE,
		LocalizationManager.ELanguageID.CHINESE_SIMPLIFIED, LocalizationManager.ELanguageID.KOREAN,
	};

	static void StartUp()
	{
		Make("Loader", Vector3.zero, typeof(Loader));

		GameObject music = Make("Music", Vector3.zero, typeof(AudioSource), typeof(DontDestroy));
		music.audio.Play();
		LocalizationManager lm = music.AddComponent<LocalizationManager>();
		lm._LanguagesData = Array.ConvertAll(FontLanguages, id => new LocalizationManager.LanguageData {
			_LanguageID = id, _Font = new Font { name = id + " font" }, _TexturePage = new Texture[] { new Texture2D(4, 4) } });
		lm._TextureText = new LocalizationManager.TextureRow[0];
		lm._Text = Array.ConvertAll(Texts, r => new LocalizationManager.Row { _Columns = r });

		Make("GameCenter", Vector3.zero, typeof(TGameCenterWrapper));
		// The service's side: the wrapper's achievements (M03, H02, H03 count 100 steps) and two other
		// players on the target mode's board, for the friend-to-beat panel.
		foreach(string a in "E01 E04 E07 M00 M08 H01 H06 S02 M03 H02 H03".Split(' '))
			PlayGameServices.AddAchievement("ACHIEVEMENT_" + a + "_ID", "M03 H02 H03".Contains(a) ? 100 : 1);
		PlayGameServices.AddScore("LEADERBOARD_TARGET_MODE_ID", new GPGScore { playerId = "g02", displayName = "Ann", avatarUrl = "content://com.google.android.gms.games/avatars/g02", value = 150 });
		PlayGameServices.AddScore("LEADERBOARD_TARGET_MODE_ID", new GPGScore { playerId = "g03", displayName = "Bob", avatarUrl = "content://com.google.android.gms.games/avatars/g03", value = 40 });

		GameObject title = Make("TitleTexture", Vector3.zero, typeof(GUITexture));
		TitleTexture tt = title.AddComponent<TitleTexture>();
		tt.splashTexture = new Texture2D(4, 4);

		IMG_serwer serwer = Make("IMG_serwer", Vector3.zero).AddComponent<IMG_serwer>();
		serwer.URL = new Uri(System.IO.Path.Combine(AppContext.BaseDirectory, "news", "version.txt")).AbsoluteUri;
	}
}
