// Scene 4, the time attack: platforms of cans ride a belt from its entry on the right to the killer at its left end.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The belt's entry, on its top face, half a can below where a plain vertical swipe's ball crosses z = 10:
	/// platforms with can setups start here, single cans stand a unit to the right; the belt ends at x = -9.5,
	/// at the killer.
	/// </summary>
	public static readonly Vector3 TasmaEntry = new Vector3(6, -3, 10);

	/// <summary>
	/// What a bonus can shows, in Puszka.eBonus order from Plus5.
	/// </summary>
	static readonly string[] BonusLabels = { "+5s", "-5s", "x2", "x4", "SLOW", "FAST", "END", "BULLET TIME" };

	/// <summary>
	/// A can of the time attack: Rigidbody, box collider, Puszka with its bonus, the bonus's label.
	/// </summary>
	static GameObject TasmaCan(GameObject go, Puszka.eBonus bonus)
	{
		go.AddComponent<MeshFilter>().mesh = new Mesh();
		go.AddComponent<MeshRenderer>().material = Blank();
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1, 0.8f);
		go.AddComponent<Puszka>().Bonus = bonus;
		if(bonus != Puszka.eBonus.None) {
			TextMesh label = Label("Label", go.transform.position, BonusLabels[(int)bonus - 1]);
			label.transform.parent = go.transform;
		}
		return go;
	}

	/// <summary>
	/// A can setup: cans at local (x, y) of their centres, standing on the belt's top face.
	/// </summary>
	static GameObject CanSetup(string name, params Vector2[] cans)
	{
		GameObject setup = Host.Prefab(name);
		for(int i = 0; i < cans.Length; i++)
			TasmaCan(Child(setup, "Puszka" + i, cans[i]), Puszka.eBonus.None);
		return setup;
	}

	static void TimeAttack()
	{
		MainCamera();

		GameStatusTA gs = Make("GameStatusTA", Vector3.zero).AddComponent<GameStatusTA>();
		gs.GameTime = 60;
		gs.TimeText = Label("TimeText", new Vector3(-7, 4.5f, 0), "{0}:{1:00}");
		gs.PointsText = Label("PointsText", new Vector3(0, 4.5f, 0), "0");
		gs.HighscoreText = Label("HighscoreText", new Vector3(5, 4.5f, 0), "Best: {0}");
		gs.BonusIcon = Label("BonusIcon", new Vector3(-7, 3.5f, 0), "Bonus x").gameObject;
		gs.BonusIcon.AddComponent<Animation>().clip = new AnimationClip { name = "BonusPulse" };
		gs.BonusText = Label("BonusText", new Vector3(-6, 3.5f, 0), "");
		gs.BonusText.transform.parent = gs.BonusIcon.transform;
		gs.GameOver = GameOver();
		gs.Fader = Visual("Fader", new Vector3(0, 0, -9));
		gs.ZmienianeSwiatlo = Make("Light", new Vector3(0, 5, 0), typeof(Light)).light;
		gs.LightBonus2X = Color.green;
		gs.LightBonus4X = new Color(1, 0, 1, 1);
		gs.LightBonusMinus5 = Color.red;
		gs.LightBonusSlow = Color.blue;
		gs.LightBonusFast = Color.yellow;
		// Bullet time: the clock drops to a quarter and comes back over 3 seconds.
		gs.TheTime = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0.25f), new Keyframe(2.5f, 0.25f), new Keyframe(3, 1));
		gs.BulletTimeCzasTrwania = 3;

		// The belt: a fixed top the cans stand on; the platforms slide along it.
		GameObject belt = Visual("Belt", new Vector3(-1, TasmaEntry.y - 0.1f, TasmaEntry.z));
		belt.AddComponent<BoxCollider>().size = new Vector3(17, 0.2f, 1);
		GameObject killer = Box("PuszkaKiller", new Vector3(-10, TasmaEntry.y + 1, TasmaEntry.z), new Vector3(1, 4, 4), typeof(PuszkaKiller));
		killer.collider.isTrigger = true;

		TasmaSpawner spawner = Make("TasmaSpawner", Vector3.zero).AddComponent<TasmaSpawner>();
		spawner.Platform = Host.Prefab("Platform");
		spawner.Platform.AddComponent<MeshFilter>().mesh = new Mesh();
		spawner.Platform.AddComponent<MeshRenderer>().material = Blank();
		spawner.Platform.AddComponent<Tasma>();
		spawner.CanSetupsPrefab = new[] {
			CanSetup("Row", new Vector2(-0.9f, 0.5f), new Vector2(0, 0.5f), new Vector2(0.9f, 0.5f)),
			CanSetup("Pyramid", new Vector2(-0.45f, 0.5f), new Vector2(0.45f, 0.5f), new Vector2(0, 1.5f)),
			CanSetup("Tower", new Vector2(0, 0.5f), new Vector2(0, 1.5f), new Vector2(0, 2.5f)),
		};
		spawner.NormalCanPrefab = TasmaCan(Host.Prefab("Puszka"), Puszka.eBonus.None);
		spawner.RandomCanPrefabs = new GameObject[BonusLabels.Length];
		for(int i = 0; i < BonusLabels.Length; i++) {
			Puszka.eBonus bonus = (Puszka.eBonus)(i + 1);
			spawner.RandomCanPrefabs[i] = TasmaCan(Host.Prefab("Puszka " + bonus), bonus);
		}
		spawner.PrawdopodobienstwoBonusa = 30;
		spawner.MinSpawnDelay = 2;
		spawner.MaxSpawnDelay = 4;
		// Platforms start at SpawnPoints1; its trigger, just right of them, is busy while a single can stands
		// at SpawnPoints2, so the next single can waits until that one is gone.
		spawner.SpawnPoints1 = Box("SpawnPoints1", TasmaEntry, new Vector3(1, 1, 1), typeof(SpawnPoint)).GetComponent<SpawnPoint>();
		spawner.SpawnPoints1.collider.isTrigger = true;
		((BoxCollider)spawner.SpawnPoints1.collider).center = new Vector3(1, 0.5f, 0);
		spawner.SpawnPoints2 = Box("SpawnPoints2", TasmaEntry + new Vector3(1, 0.5f, 0), new Vector3(1, 1, 1), typeof(SpawnPoint)).GetComponent<SpawnPoint>();
		spawner.SpawnPoints2.collider.isTrigger = true;

		// The launcher and its ball belong to the HUD that time up hides: no throws after the round.
		PilkaNaBlacie pilka;
		GameObject launcher = Launcher(out pilka);
		Common(gs.TimeText.gameObject, gs.BonusIcon, launcher, pilka.gameObject);

		SwipeControlTA swipe = launcher.AddComponent<SwipeControlTA>();
		swipe.KulkaNaBlacie = pilka;
		swipe.Bullet = BallPrefab();
		swipe.Converter = Converter();
	}
}
