// Scene 1, the menu: buttons tapped on screen, and blocks on a shelf knocked off with a thrown ball to
// start a mode or open a link.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The blocks on the shelf (z = 10, y = -2), left to right. A vertical swipe from the launcher at
	/// world x reaches the shelf at about 2.35·x, so block x / 2.35 is where to press.
	/// </summary>
	public static readonly MenuButton.eButtons[] MenuBlocks = {
		MenuButton.eButtons.AdsIDPage, MenuButton.eButtons.Practice, MenuButton.eButtons.Normal,
		MenuButton.eButtons.AdsRandom, MenuButton.eButtons.NinjaMode, MenuButton.eButtons.AdsCK3,
		MenuButton.eButtons.AdsSailboat,
	};

	public static float MenuBlockX(MenuButton.eButtons button)
	{
		return (System.Array.IndexOf(MenuBlocks, button) - 3) * 2.8f;
	}

	/// <summary>
	/// Screen position (0..1) of the menu's tap buttons, along the top edge.
	/// </summary>
	public static Vector2 MenuButtonAt(int slot)
	{
		return new Vector2(0.1f + slot * 0.16f, 0.9f);
	}

	static GameObject MenuTapButton(string name, int slot)
	{
		Vector2 s = MenuButtonAt(slot);
		return Box(name, new Vector3((s.x - 0.5f) * 10f * 800f / 480f, (s.y - 0.5f) * 10f, -8), new Vector3(2, 1, 1), typeof(AudioSource));
	}

	static void Menu()
	{
		MainCamera();
		GameObject guiCamera = Make("GUICamera", new Vector3(100, 0, -10), typeof(Camera));

		GameObject status = Make("GameStatusMENU", Vector3.zero, typeof(AudioSource));
		GameStatusMENU menu = status.AddComponent<GameStatusMENU>();
		menu.Fader = Visual("Fader", new Vector3(0, 0, -9));
		menu.ButtonHighscores = MenuTapButton("Highscores", 0);
		menu.ButtonAchievements = MenuTapButton("Achievements", 1);
		menu.ButtonGooglePlus = MenuTapButton("GooglePlus", 2);
		Child(menu.ButtonGooglePlus, "on", Vector3.zero);
		Child(menu.ButtonGooglePlus, "off", Vector3.zero);
		menu.ButtonHelp = MenuTapButton("Help", 3);
		menu.ButtonNews = MenuTapButton("News", 4);
		menu.ButtonExitNews = MenuTapButton("ExitNews", 5);
		menu.ButtonHelp.SetActive(false);
		menu.ButtonNews.SetActive(false);
		menu.ButtonExit = Box("Exit", new Vector3(0, 1, -8), new Vector3(1, 1, 1));
		menu.IconNewsNew = Visual("IconNewsNew", new Vector3(4, 3, -8));
		menu.NewsCameraHandler = Make("NewsCameraHandler", Vector3.zero, typeof(Animation));
		menu.OpoznieniePrzyciskow = 0.3f;

		Common();

		PilkaNaBlacie pilka;
		GameObject launcher = Launcher(out pilka);
		SwipeControlMENU swipe = launcher.AddComponent<SwipeControlMENU>();
		swipe.KulkaNaBlacie = pilka;
		swipe.Bullet = BallPrefab();
		swipe.Converter = Converter();
		swipe.GUICamera = guiCamera.camera;
		swipe.Tutorial = Host.Prefab("TutorialHint");
		swipe.Tutorial.AddComponent<MeshRenderer>().material = Blank();
		swipe.Tutorial.AddComponent<TextMesh>().text = "Swipe up from the ball";
		swipe.Tutorial.AddComponent<MrSelfdestruct>().KillDelay = 6f;

		foreach(MenuButton.eButtons b in MenuBlocks) {
			GameObject block = Box("Block " + b, new Vector3(MenuBlockX(b), -2, 10), new Vector3(1.2f, 1.2f, 1.2f), typeof(Rigidbody), typeof(AudioSource));
			MenuButton mb = block.AddComponent<MenuButton>();
			mb.Button = b;
			mb.block_balls = b == MenuButton.eButtons.Practice || b == MenuButton.eButtons.Normal
				|| b == MenuButton.eButtons.NinjaMode || b == MenuButton.eButtons.AdsCK3;
			// The CK3 block sits in a holder until a ball frees it.
			if(b == MenuButton.eButtons.AdsCK3) block.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}

		GameObject label = Make("HintLabel", new Vector3(0, -3, 0), typeof(LocalizationTextMesh));
		LocalizationTextMesh ltm = label.GetComponent<LocalizationTextMesh>();
		ltm._TextMesh = label.GetComponent<TextMesh>();
		ltm._TextID = "ID_MENU_001";
		ltm._MaxSize = new Vector3(6, 1, 0);
		label.renderer.material = Blank();
	}
}
