// Scene 2, the practice (target) mode: targets at z = 10 hit by zone, a bonus can, a countdown.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Where the target prefab stands: SpawnTarget moves each copy by x -5..5 and y 0..5 from here.
	/// </summary>
	public static readonly Vector3 PracticeTarget = new Vector3(0, -5, 10);

	/// <summary>
	/// Builds scene 2 in dependency order: the practice status and its HUD, the target prefab with
	/// its breakable pieces, the bonus can and the shadow setup, then CommonStatus (which needs the
	/// time label and to-beat panel already made) and finally the launcher with its aiming line.
	/// </summary>
	static void Practice()
	{
		MainCamera();
		// Placed at x = 100, away from the play area; it is handed to the aiming line at the end.
		GameObject guiCamera = Make("GUICamera", new Vector3(100, 0, -10), typeof(Camera));

		GameObject status = Make("GameStatusPractice", Vector3.zero, typeof(AudioSource));
		GameStatusPractice gs = status.AddComponent<GameStatusPractice>();
		gs.GameTime = 60;
		gs.ZegarPitch = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1.5f));
		// Two arguments, the second padded to two digits: 1 and 5 show as "1:05".
		gs.TimeText = Label("TimeText", new Vector3(-7, 4.5f, 0), "{0}:{1:00}");
		gs.PointsText = Label("PointsText", new Vector3(0, 4.5f, 0), "0");
		gs.HighScoreText = Label("HighScoreText", new Vector3(5, 4.5f, 0), "Best: {0}");
		gs.NewRecord = Label("NewRecord", new Vector3(0, 3.5f, 0), "NEW RECORD!").gameObject;

		GameObject panel = Make("ToBeatPanel", new Vector3(5, 3.5f, 0));
		gs._ScaleInOut = panel.AddComponent<DialogScaleInOut>();
		// The second argument comes first in this text: with 150 and Ann it reads "Beat Ann: 150".
		gs.ToBeatText = Label("ToBeatText", Vector3.zero, "Beat {1}: {0}");
		gs.ToBeatText.transform.parent = panel.transform;
		GameObject avatar = Visual("ToBeatAvatar", new Vector3(-1, 3.5f, 0));
		avatar.transform.parent = panel.transform;
		gs.ToBeatAvatar = avatar.renderer;
		gs.ToBeatDefaultTexture = new Texture2D(4, 4);

		gs.BonusZnaczek = Make("BonusZnaczek", new Vector3(-7, 3.5f, 0), typeof(Animation));
		gs.BonusText = Label("BonusText", new Vector3(-7, 3.5f, 0), "");
		gs.BonusText.transform.parent = gs.BonusZnaczek.transform;
		// BonusText is a child of the badge, so deactivating the badge hides both.
		gs.BonusZnaczek.SetActive(false);

		gs.GameOver = GameOver();

		// Side walls that keep the balls in play; time up takes them away.
		gs.BallsBlocker = Make("BallsBlocker", Vector3.zero);
		// Each wall is 20 high and 30 deep, centred at z = 5, so it spans z -10..20 and covers
		// both the launcher (z = -5) and the targets (z = 10).
		Child(gs.BallsBlocker, "Left", new Vector3(-11, 0, 5)).AddComponent<BoxCollider>().size = new Vector3(1, 20, 30);
		Child(gs.BallsBlocker, "Right", new Vector3(11, 0, 5)).AddComponent<BoxCollider>().size = new Vector3(1, 20, 30);

		gs.Fader = Visual("Fader", new Vector3(0, 0, -9));

		GameObject shadow = Host.Prefab("Shadow");
		shadow.AddComponent<MeshRenderer>().material = Blank();

		GameObject target = Host.Prefab("Tarcza");
		target.transform.position = PracticeTarget;
		target.AddComponent<MeshFilter>().mesh = new Mesh();
		target.AddComponent<MeshRenderer>().material = Blank();
		target.AddComponent<Rigidbody>();
		target.AddComponent<BoxCollider>().size = new Vector3(4.4f, 4.4f, 0.5f);
		target.AddComponent<Shadow>().shadow = shadow;
		TarczaRozpad tr = target.AddComponent<TarczaRozpad>();
		tr.Elements = Child(target, "Elements", Vector3.zero);
		// Integer division lays the four pieces out as a 2x2 grid: i = 0..3 gives (-0.5, -0.5),
		// (0.5, -0.5), (-0.5, 0.5), (0.5, 0.5).
		for(int i = 0; i < 4; i++) {
			GameObject piece = Child(tr.Elements, "Element" + i, new Vector3(i % 2 - 0.5f, i / 2 - 0.5f, 0), typeof(MeshFilter), typeof(MeshRenderer), typeof(Rigidbody), typeof(MeshCollider));
			piece.GetComponent<MeshFilter>().mesh = new Mesh();
			piece.renderer.material = Blank();
			piece.AddComponent<Shadow>().shadow = shadow;
		}
		// Four separate effect prefabs, one for each of TarczaRozpad's emitter fields.
		tr.Emitter1 = Emitter("Emitter1");
		tr.Emitter2 = Emitter("Emitter2");
		tr.Emitter3 = Emitter("Emitter3");
		tr.Emitter4 = Emitter("Emitter4");
		gs.TargetPrefab = target;

		gs.BonusCan = Host.Prefab("BonusCan");
		gs.BonusCan.AddComponent<MeshRenderer>().material = Blank();
		gs.BonusCan.AddComponent<Rigidbody>();
		gs.BonusCan.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1.2f, 0.8f);
		gs.BonusCan.AddComponent<Puszka>().Bonus = Puszka.eBonus.PracticePlus10;

		ShadowConfig sc = Make("ShadowConfig", Vector3.zero).AddComponent<ShadowConfig>();
		sc.ShadowPlane = Make("ShadowPlane", new Vector3(0, -5, 0)).transform;
		sc.LightDir = new Vector3(0.3f, -1, 0.3f);

		// Only the time label and the to-beat panel are passed as this scene's GUI objects.
		Common(gs.TimeText.gameObject, panel);

		PilkaNaBlacie pilka;
		GameObject launcher = Launcher(out pilka);
		SwipeControlPractice swipe = launcher.AddComponent<SwipeControlPractice>();
		swipe.KulkaNaBlacie = pilka;
		swipe.Bullet = BallPrefab();
		swipe.Converter = Converter();
		// The Strzalka gets the LineRenderer from its own object, and the GUI camera made at the
		// top of the scene.
		GameObject line = Make("Strzalka", new Vector3(0, 0, 0), typeof(LineRenderer));
		swipe.linia = line.AddComponent<Strzalka>();
		swipe.linia.linia = line.GetComponent<LineRenderer>();
		swipe.linia.GUICamera = guiCamera.camera;
	}

	// A hit effect: gone a second after it starts.
	static GameObject Emitter(string name)
	{
		GameObject e = Host.Prefab(name);
		e.AddComponent<MrSelfdestruct>().KillDelay = 1f;
		return e;
	}
}
