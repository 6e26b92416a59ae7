// The classic mode's status (scene 3): started by the menu's Normal block, its can killer removes cans only.
using System.Globalization;
using UnityEngine;
using Xunit;

public class ClassicTests
{
	/// <summary>
	/// Both bodies are built alike at (0, -8, 10); only the Puszka component, added when can is
	/// set, tells them apart.
	/// </summary>
	static GameObject Body(string name, bool can)
	{
		GameObject go = Scenes.Make(name, new Vector3(0, -8, 10), typeof(Rigidbody), typeof(BoxCollider));
		if(can) go.AddComponent<Puszka>();
		return go;
	}

	[Fact]
	public void NormalBlockLoadsTheClassicStatusWhoseKillerRemovesCansOnly()
	{
		Device.Start("English");
		GameStatusNormal.BallsNo = 5;
		// Loading the menu resets BallsNo, so the 5 set above reads 0 after the wait.
		Device.Command("wait 3");
		Assert.Equal(0, GameStatusNormal.BallsNo);
		// Maps the block's x to a screen fraction around 0.5; a block at x = 0 gives 0.5.
		string sx = (0.5f + Scenes.MenuBlockX(MenuButton.eButtons.Normal) / 2.35f / (10f * 800 / 480)).ToString(CultureInfo.InvariantCulture);
		Device.Command("swipe " + sx + " 0.1 " + sx + " 0.5 0.1");
		Device.Command("wait 3");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(GameStatusNormal.instance);
		GameObject can = Body("Puszka", true), block = Body("Block", false);
		Device.Command("wait 0.1");
		// Unity's == makes a destroyed can equal null, while the block stays alive.
		Assert.True(can == null);
		Assert.True(block);
	}
}
