// The scenes a Unity player would load from its build: each builder makes the plainest objects its
// scripts look up, sets the fields an editor would have set, with blank placeholders for art.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Host.RegisterScene(0, StartUp);
		Host.RegisterScene(1, Menu);
		Host.RegisterScene(2, Practice);
		Host.RegisterScene(3, Classic);
		Host.RegisterScene(4, TimeAttack);
		Host.RegisterScene(5, Minigame);
	}

	/// <summary>
	/// A scene object at a position, with the components of the given types.
	/// </summary>
	public static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach(Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// A child object at a local position.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
	{
		GameObject go = Make(name, Vector3.zero, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// An object with a box collider of the given size: a button, a launcher or a trigger.
	/// </summary>
	public static GameObject Box(string name, Vector3 position, Vector3 size, params Type[] components)
	{
		GameObject go = Make(name, position, components);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// A text label: a TextMesh with its renderer and a blank font material.
	/// </summary>
	public static TextMesh Label(string name, Vector3 position, string text)
	{
		GameObject go = Make(name, position, typeof(MeshRenderer));
		go.renderer.material = Blank();
		TextMesh tm = go.AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	/// <summary>
	/// A quad-like visual: a mesh renderer with a blank material (the faders, icons, avatars).
	/// </summary>
	public static GameObject Visual(string name, Vector3 position)
	{
		GameObject go = Make(name, position, typeof(MeshFilter), typeof(MeshRenderer));
		go.GetComponent<MeshFilter>().mesh = new Mesh();
		go.renderer.material = Blank();
		return go;
	}

	public static Material Blank()
	{
		Material m = new Material();
		m.mainTexture = new Texture2D(4, 4);
		return m;
	}

	/// <summary>
	/// The orthographic main camera looking along +z: 10 units high, from (0, 0, -10).
	/// </summary>
	public static Camera MainCamera()
	{
		GameObject go = Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera));
		go.tag = "MainCamera";
		return go.camera;
	}

	/// <summary>
	/// The launch angle curve of the swipe controllers: a few degrees more for slow throws.
	/// </summary>
	public static AnimationCurve Converter()
	{
		return new AnimationCurve(new Keyframe(16f, 8f), new Keyframe(50f, 4f));
	}

	/// <summary>
	/// The thrown ball: Ball, Rigidbody, SphereCollider, tag "ball".
	/// </summary>
	public static GameObject BallPrefab()
	{
		GameObject ball = Host.Prefab("Ball");
		ball.tag = "ball";
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.3f;
		ball.AddComponent<Ball>();
		return ball;
	}

	/// <summary>
	/// The launcher at the bottom of the screen (a trigger the finger is raycast against, wide enough to stay
	/// under the finger wherever it has moved) and the ball waiting on it.
	/// </summary>
	public static GameObject Launcher(out PilkaNaBlacie pilka)
	{
		GameObject launcher = Box("Launcher", new Vector3(0, -4, -5), new Vector3(34, 1, 1));
		launcher.collider.isTrigger = true;
		GameObject ball = Make("PilkaNaBlacie", new Vector3(0, -4, -5), typeof(Rigidbody), typeof(MeshRenderer));
		ball.renderer.material = Blank();
		pilka = ball.AddComponent<PilkaNaBlacie>();
		return launcher;
	}

	/// <summary>
	/// Screen position (0..1) of the game-over buttons of the practice and time attack modes.
	/// </summary>
	public static readonly Vector2 GameOverMenu = new Vector2(0.3f, 0.3f), GameOverAgain = new Vector2(0.7f, 0.3f);

	/// <summary>
	/// The game-over sign of the practice and time attack modes, with its Menu and Again buttons.
	/// </summary>
	public static GameObject GameOver()
	{
		GameObject over = Host.Prefab("GameOver");
		over.AddComponent<MeshRenderer>().material = Blank();
		over.AddComponent<TextMesh>().text = "GAME OVER";
		GameOverButtons buttons = over.AddComponent<GameOverButtons>();
		buttons._BtnMenu = TapButton("BtnMenu", GameOverMenu, "Menu", over);
		buttons._BtnAgain = TapButton("BtnAgain", GameOverAgain, "Again", over);
		return over;
	}

	public static CommonStatus Common(params GameObject[] gui)
	{
		CommonStatus cs = Make("CommonStatus", Vector3.zero).AddComponent<CommonStatus>();
		cs.GUI = gui;
		return cs;
	}
}
