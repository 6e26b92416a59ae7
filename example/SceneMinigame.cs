// Scene 5, the letter-can minigame: letter cans slide along two shelves, the advert, game-over, pause and stage dialogs.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The word to knock down, letter by letter.
	/// </summary>
	public const string MinigameWord = "CAN";

	/// <summary>
	/// Screen position (0..1) of the minigame's buttons, all above the launcher zone (y 0.2) and in front of
	/// the launcher, out of the balls' way.
	/// </summary>
	public static readonly Vector2 MinigamePlay = new Vector2(0.5f, 0.3f), MinigameContinue = new Vector2(0.5f, 0.6f),
		MinigameResume = new Vector2(0.5f, 0.5f), MinigameRestart = new Vector2(0.9f, 0.92f), MinigameMenu = new Vector2(0.1f, 0.92f);

	/// <summary>
	/// A tap button at a screen position, z = -8, with its label; a child of parent when given.
	/// </summary>
	static GameObject TapButton(string name, Vector2 s, string text, GameObject parent)
	{
		GameObject b = Box(name, new Vector3((s.x - 0.5f) * 10f * 800f / 480f, (s.y - 0.5f) * 10f, -8), new Vector3(2.4f, 1, 1));
		Label(name + "Label", b.transform.position, text).transform.parent = b.transform;
		if(parent) b.transform.parent = parent.transform;
		return b;
	}

	/// <summary>
	/// A dialog object named as DialogManager knows it, with a hidden panel holding a title and one button.
	/// </summary>
	static GameObject DialogPanel(string name, string title, out GameObject panel)
	{
		GameObject dialog = Make(name, Vector3.zero);
		panel = Child(dialog, "Panel", Vector3.zero);
		Label("Title", new Vector3(0, 2.5f, -8), title).transform.parent = panel.transform;
		return dialog;
	}

	/// <summary>
	/// A shelf of cans sliding from x = -9 to 9 at the given height and depth.
	/// </summary>
	static Shelf MinigameShelf(int index, float y, float z, float velocity)
	{
		GameObject go = Make("Shelf" + index, new Vector3(0, y, z));
		Shelf shelf = go.AddComponent<Shelf>();
		shelf._Velocity = velocity;
		shelf._LeftPoint = Child(go, "Left", new Vector3(-9, 0, 0)).transform;
		shelf._RightPoint = Child(go, "Right", new Vector3(9, 0, 0)).transform;
		return shelf;
	}

	/// <summary>
	/// A can: kinematic Rigidbody, box collider and the label it shows in front.
	/// </summary>
	static GameObject Can(GameObject go, string text)
	{
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<BoxCollider>().size = new Vector3(1, 1.2f, 1);
		TextMesh label = Label("Text", go.transform.position, text);
		label.transform.parent = go.transform;
		label.transform.localPosition = new Vector3(0, 0, -0.6f);
		return go;
	}

	static void Minigame()
	{
		MainCamera();
		Common();
		Make("SlowMotion", Vector3.zero, typeof(SlowMotion));

		CanHitManager manager = Make("CanHitManager", Vector3.zero).AddComponent<CanHitManager>();
		manager._StringToHit = MinigameWord;
		manager._iOSDeviceData = new CanHitManager.iOSDeviceData[0];
		manager._DefaultCanPrefab = Can(Host.Prefab("CharCan"), "");
		manager._DefaultCanPrefab.AddComponent<CharCan>();
		// The front shelf where a plain swipe lands (y -2 at z 10), the back one for a swipe released higher.
		manager._AllShelfs = new[] { MinigameShelf(0, -2, 10, 2), MinigameShelf(1, 0, 14, 1.5f) };
		manager._PlayTime = 60;
		manager._TimeCan = Can(Make("TimeCan", new Vector3(9, -1.5f, 12)), "+5s").AddComponent<TimeCan>();
		manager._TimeCan._StartPoint = Make("TimeCanStart", new Vector3(9, -1.5f, 12)).transform;
		manager._TimeCan._EndPoint = Make("TimeCanEnd", new Vector3(-9, -1.5f, 12)).transform;
		manager._MinMaxTimeSpawnTimeCan = new Vector2(10, 20);
		manager._InstantKillCan = Can(Make("InstantKillCan", new Vector3(-9, -2, 10)), "BOMB").AddComponent<InstantKillCan>();
		manager._MinMaxTimeSpawnInstantKill = new Vector2(15, 25);

		GameObject panel;
		GameObject advert = Make("DialogGameAdvertise", Vector3.zero);
		GameObject slider = Child(advert, "Slider", new Vector3(0, 1, -7));
		ImageSliderComponent isc = slider.AddComponent<ImageSliderComponent>();
		isc._ImageWidth = 16;
		isc._Animation = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		isc._Images = new Transform[3];
		for(int i = 0; i < isc._Images.Length; i++) {
			isc._Images[i] = Label("Page " + (i + 1), Vector3.zero, "Page " + (i + 1)).transform;
			isc._Images[i].parent = slider.transform;
		}
		DialogGameAdvertise dga = advert.AddComponent<DialogGameAdvertise>();
		dga._Slider = isc;
		dga._BtnPlay = TapButton("BtnPlay", MinigamePlay, "Play", advert);

		GameObject over = DialogPanel("DialogGameOver", "Game over", out panel);
		DialogGameOver dgo = over.AddComponent<DialogGameOver>();
		dgo._Panel = panel;
		dgo._BtnContinue = TapButton("BtnContinue", MinigameContinue, "Continue", panel);

		GameObject pause = DialogPanel("DialogPause", "Paused", out panel);
		DialogPause dp = pause.AddComponent<DialogPause>();
		dp._Panel = panel;
		dp._BtnResume = TapButton("BtnResume", MinigameResume, "Resume", panel);

		GameObject stage = Make("DialogStagePanel", Vector3.zero);
		DialogStagePanel dsp = stage.AddComponent<DialogStagePanel>();
		dsp._BtnRestart = TapButton("BtnRestart", MinigameRestart, "Restart", stage);
		dsp._BtnBackToMainMenu = TapButton("BtnMenu", MinigameMenu, "Menu", stage);

		// The display along the top, between the stage panel's buttons: points, the word, the multiplier; a new
		// hi-score below.
		CanHitDisplay display = Make("CanHitDisplay", Vector3.zero).AddComponent<CanHitDisplay>();
		display._CanHitManager = manager;
		display._PointsText = Label("Points", new Vector3(-3.3f, 4.2f, -8), "{0}");
		display._WordText = Label("Word", new Vector3(0, 4.2f, -8), "<color=yellow>{0}</color>{1}");
		display._MultiplierText = Label("Multiplier", new Vector3(3.3f, 4.2f, -8), "x{0}");
		display._HiScoreText = Label("HiScore", new Vector3(0, 3.2f, -8), "New hi-score: {0}");

		Make("DialogManager", Vector3.zero).AddComponent<DialogManager>()._Dialogs = new[] { advert, over, pause, stage };

		PilkaNaBlacie pilka;
		SwipeControlTA swipe = Launcher(out pilka).AddComponent<SwipeControlTA>();
		swipe.KulkaNaBlacie = pilka;
		swipe.Bullet = BallPrefab();
		swipe.Converter = Converter();
	}
}
