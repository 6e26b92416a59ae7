/*
 * Drives the menu (scene 1) through device commands. Balls thrown at its blocks load mode scenes
 * or open links, and tapped buttons sign in, sign out, open help or alert when offline. The news
 * panel blocks throws until it is closed, and the title, fader and hint appear at set times.
 * ThrowAt and Tap turn a block or button slot into screen fractions and return the text the
 * commands printed, which the asserts search.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Starts the game, waits for the menu and throws a ball up from the launcher at the block.
	/// </summary>
	static string ThrowAt(MenuButton.eButtons block, float wait = 3f)
	{
		// Maps the block's x to a screen fraction centred on 0.5.
		float sx = 0.5f + Scenes.MenuBlockX(block) / 2.35f / (10f * 800f / 480f);
		string sxs = sx.ToString(System.Globalization.CultureInfo.InvariantCulture);
		// A straight swipe at that x, from 0.1 to 0.6; the returned text joins both commands'
		// output.
		return Device.Command("swipe " + sxs + " 0.1 " + sxs + " 0.6 0.3") + Device.Command("wait " + wait);
	}

	static void StartMenu()
	{
		Device.Start("English");
		Device.Command("wait 3");
	}

	static string Tap(int slot)
	{
		Vector2 at = Scenes.MenuButtonAt(slot);
		// InvariantCulture keeps a decimal point in the command whatever the machine's culture.
		return Device.Command(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", at.x, at.y)) + Device.Command("wait 1");
	}

	[Fact]
	public void KnockingAModeBlockLoadsItsScene()
	{
		StartMenu();
		string shown = ThrowAt(MenuButton.eButtons.Practice);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("CK2_TargetMode", PlayerPrefs.GetString("SelectedBoard"));
		Assert.Contains("Flurry: New game: Practice", shown);
	}

	[Fact]
	public void ALinkBlockOpensItsUrlAndTheMenuTakesThrowsAfterIt()
	{
		StartMenu();
		Achievements.BoxHit = 0;
		string shown = ThrowAt(MenuButton.eButtons.AdsIDPage);
		Assert.Contains("OpenURL http://www.studio.example/MoreGames", shown);
		// The & 8 tests only that one flag of BoxHit, which was cleared above.
		Assert.Equal(8, Achievements.BoxHit & 8);
		Assert.False(CommonStatus.instance.block);
		shown = ThrowAt(MenuButton.eButtons.AdsRandom);
		Assert.Single(shown.Split((char)10), l => l.Contains("OpenURL market://"));
		ThrowAt(MenuButton.eButtons.Normal);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ButtonsSignInBeforeOpeningAndAlertOffline()
	{
		StartMenu();
		string shown = Tap(0);
		Assert.Contains("PlayGames: show leaderboards", shown);
		Assert.True(PlayGameServices.isSignedIn());
		Assert.True(GameStatusMENU.instance.ButtonGooglePlus.transform.FindChild("on").gameObject.activeSelf);
		Tap(2);
		Assert.False(PlayGameServices.isSignedIn());
		// Tap(2) signs out, and the "on" mark goes off.
		Assert.False(GameStatusMENU.instance.ButtonGooglePlus.transform.FindChild("on").gameObject.activeSelf);
		Assert.Contains("OpenURL http://www.studio.example/CanKnockdown2/HelpAndroid/index.html", Tap(3));
		Device.Command("offline");
		shown = Tap(1) + Tap(2);
		// Offline, each of the two taps raises one no-connection alert, and no sign-in happens.
		Assert.Equal(2, shown.Split('\n').Count(l => l.Contains("Alert:  | No internet connection! [OK]")));
		Assert.False(PlayGameServices.isSignedIn());
		Device.Command("key Escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void NewsBlocksThrowingUntilItsExitSavesTheVersion()
	{
		StartMenu();
		Assert.True(GameStatusMENU.instance.IconNewsNew.activeSelf);
		Tap(4);
		Assert.True(CommonStatus.instance.block);
		Assert.Equal(1f, GameStatusMENU.instance.NewsCameraHandler.animation["MenuNews"].normalizedTime);
		ThrowAt(MenuButton.eButtons.Practice);
		// While the news is open, a throw at a mode block loads nothing.
		Assert.Equal(1, Application.loadedLevel);
		Tap(5);
		Assert.False(CommonStatus.instance.block);
		// Leaving the news saves version 3 and hides the new-news icon.
		Assert.Equal(3, PlayerPrefs.GetInt("NewsVersion"));
		Assert.False(GameStatusMENU.instance.IconNewsNew.activeSelf);
	}

	[Fact]
	public void TheTitleFadesOnFirstEntryAndTheWhiteFaderAfterAndTheHintShowsAfterIdling()
	{
		Device.Start("English");
		Device.Command("wait 1.2");
		Assert.True(TitleTexture.instance.gameObject.activeSelf);
		Assert.False(GameStatusMENU.instance.Fader.activeSelf);
		Device.Command("wait 1");
		// The title shows only on the first entry and is gone about 2.2 s in.
		Assert.False(TitleTexture.instance.gameObject.activeSelf);
		Assert.Contains("Swipe up from the ball", Device.Command("wait 5"));
		Application.LoadLevel(1);
		Device.Command("wait 0.1");
		// Entering the menu again shows the white fader instead of the title, for about a second.
		Assert.True(GameStatusMENU.instance.Fader.activeSelf);
		Assert.False(TitleTexture.instance.gameObject.activeSelf);
		Device.Command("wait 1");
		Assert.False(GameStatusMENU.instance.Fader.activeSelf);
	}
}
