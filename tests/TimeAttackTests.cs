// The time attack (scene 4): a round started from the menu, and the rules of its score, bonus cans and spawner.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeAttackTests
{
	// A vertical swipe from the launcher that reaches the shelf line (z 10) at world x.
	static string Throw(float x)
	{
		// Turns world x into a screen fraction centred on 0.5: 0.5 + x / 39.17, so x 3.92 gives
		// 0.6.
		string sx = (0.5f + x / 2.35f / (10f * 800 / 480)).ToString(CultureInfo.InvariantCulture);
		// Both ends share sx, so the swipe runs straight up from y 0.1 to 0.5.
		return Device.Command("swipe " + sx + " 0.1 " + sx + " 0.5 0.1");
	}

	static GameStatusTA Round()
	{
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel(4);
		// Two 60 Hz frames let the loaded scene start before its instance is read.
		Host.Run(2f / 60);
		return GameStatusTA.instance;
	}

	/// <summary>
	/// Looked up on every use, so it finds the spawner of the current round.
	/// </summary>
	static TasmaSpawner Spawner { get { return (TasmaSpawner)Object.FindObjectOfType(typeof(TasmaSpawner)); } }

	// A ball thrown into the can from just in front of it.
	static void Hit(GameObject can)
	{
		GameObject ball = (GameObject)Object.Instantiate(SwipeControlTA.instance.Bullet, can.transform.position - new Vector3(0, 0, 1.5f), Quaternion.identity);
		// Matching the can's velocity plus 20 in z closes the 1.5 gap in about 0.075 s, inside the
		// 0.1 s run.
		ball.rigidbody.velocity = can.rigidbody.velocity + new Vector3(0, 0, 20);
		Host.Run(0.1f);
	}

	static GameObject BonusCan(Puszka.eBonus bonus)
	{
		// Prefabs are indexed by bonus minus one, so their order follows eBonus from Plus5 on.
		GameObject can = (GameObject)Object.Instantiate(Spawner.RandomCanPrefabs[(int)bonus - 1], new Vector3(-4, 2, 0), Quaternion.identity);
		Host.Frame();
		Hit(can);
		return can;
	}

	// A plain can dropped below the line: it scores in the frame it registers.
	static void Drop()
	{
		Object.Instantiate(Spawner.NormalCanPrefab, new Vector3(-4, -16, 0), Quaternion.identity);
		Host.Run(0.05f);
	}

	static void Tint(Color c)
	{
		Color l = GameStatusTA.instance.ZmienianeSwiatlo.color;
		// Sums the r, g and b gaps; alpha is not compared.
		Assert.True(Mathf.Abs(l.r - c.r) + Mathf.Abs(l.g - c.g) + Mathf.Abs(l.b - c.b) < 0.05f, "light " + l);
	}

	static string TimeShown { get { return GameStatusTA.instance.TimeText.text; } }

	[Fact]
	public void NinjaBlockStartsARoundScoringKnockedCansUntilGameOver()
	{
		Device.Start("English");
		Device.Command("wait 3");
		Throw(Scenes.MenuBlockX(MenuButton.eButtons.NinjaMode));
		Device.Command("wait 4");
		Assert.Equal(4, Application.loadedLevel);
		Transform platform = ((Tasma)Object.FindObjectOfType(typeof(Tasma))).transform;
		// A throw one unit right of the belt entry scores 1, while the HUD still shows a best of
		// 0.
		Throw(Scenes.TasmaEntry.x + 1);
		Assert.Contains(" | 1 | Best: 0", Device.Command("wait 1"));
		Assert.Equal(1, SecurePrefs.GetInt("HighScoreTA", 0));
		// The first platform's cans, never hit, reach the killer at the belt's end and go unscored.
		List<Object> first = Object.FindObjectsOfType(typeof(Puszka)).Where(p => ((Puszka)p).transform.parent).ToList();
		Device.Command("wait 7");
		Assert.True(platform.position.x < -9);
		Assert.All(first, p => Assert.True(p == null));
		Assert.Equal(1, GameStatusTA.Points);
		// Fifty-one more seconds run the clock out, and the game-over screen does not show 0:00.
		string shown = Device.Command("wait 51");
		Assert.Contains("GAME OVER", shown);
		Assert.DoesNotContain("0:00", shown);
		int platforms = Object.FindObjectsOfType(typeof(Tasma)).Length;
		// The launcher went with the HUD: a throw after time up scores nothing.
		Throw(Scenes.TasmaEntry.x + 1);
		Device.Command("wait 5");
		// No platform spawns after time up.
		Assert.Equal(platforms, Object.FindObjectsOfType(typeof(Tasma)).Length);
		Assert.Equal(1, GameStatusTA.Points);
		string sx = Scenes.GameOverAgain.x.ToString(CultureInfo.InvariantCulture), sy = Scenes.GameOverAgain.y.ToString(CultureInfo.InvariantCulture);
		// Tapping the game-over again button reloads scene 4 with 0 points and a best of 1.
		Device.Command("tap " + sx + " " + sy);
		Assert.Contains(" | 0 | Best: 1", Device.Command("wait 1"));
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void TimeBonusesChangeTheClockOnceAndInstantEndEndsTheRound()
	{
		GameStatusTA gs = Round();
		Assert.Equal("0:59", TimeShown);
		GameObject can = BonusCan(Puszka.eBonus.Plus5);
		Assert.Equal("1:04", TimeShown);
		// A second hit on the same can leaves the clock alone: each bonus applies once.
		Hit(can);
		Assert.Equal("1:04", TimeShown);
		BonusCan(Puszka.eBonus.Minus5);
		Assert.Equal("0:59", TimeShown);
		// The minus-five can tints the light red, and it is white again three seconds later.
		Host.Run(1);
		Tint(Color.red);
		Host.Run(2);
		Tint(Color.white);
		Assert.False(gs.game_over);
		BonusCan(Puszka.eBonus.InstantEnd);
		Assert.True(gs.game_over);
		Assert.Contains("GAME OVER", Host.ScreenTexts());
	}

	[Fact]
	public void MultiplierBonusesScoreEachCanOnceTimesTwoOrFourForFiveSeconds()
	{
		GameStatusTA gs = Round();
		Drop();
		Assert.Equal(1, GameStatusTA.Points);
		BonusCan(Puszka.eBonus.Bonus2);
		Drop();
		// Under x2 a plain can scores 2: 1 + 2 = 3.
		Assert.Equal(3, GameStatusTA.Points);
		Assert.Equal("2", gs.BonusText.text);
		Host.Run(1);
		Tint(Color.green);
		// The knocked bonus can has fallen too.
		Assert.Equal(5, GameStatusTA.Points);
		BonusCan(Puszka.eBonus.Bonus4);
		Drop();
		// Under x4 the plain can scores 4: 5 + 4 = 9.
		Assert.Equal(9, GameStatusTA.Points);
		Assert.True(gs.BonusIcon.activeSelf);
		Host.Run(6);
		// The falling x4 can adds its own 4 (9 + 4 = 13), and the high score follows the points.
		Assert.Equal(13, GameStatusTA.Points);
		Assert.Equal(13, GameStatusTA.HighScore);
		Assert.False(gs.BonusIcon.activeSelf);
		Tint(Color.white);
		Drop();
		Assert.Equal(14, GameStatusTA.Points);
	}

	[Fact]
	public void BeltBonusesAndBulletTimeWearOff()
	{
		GameStatusTA gs = Round();
		BonusCan(Puszka.eBonus.TimeSlow);
		// The slow-time can sets the belt speed to 0.2 at once.
		Assert.Equal(0.2f, gs.tasmy_speed);
		Host.Run(1);
		Tint(Color.blue);
		BonusCan(Puszka.eBonus.TimeFast);
		Assert.Equal(2f, gs.tasmy_speed);
		Host.Run(5);
		Assert.Equal(1f, gs.tasmy_speed);
		BonusCan(Puszka.eBonus.RunBulletTime);
		Host.Run(1);
		// Bullet time lowers the time scale; 3.5 s after the hit it reads 2.
		Assert.True(Time.timeScale < 1);
		Host.Run(2.5f);
		Assert.Equal(2f, Time.timeScale);
	}

	[Fact]
	public void TheSpawnerPicksEveryBonusCanAndWaitsForTheEntryToClear()
	{
		Round();
		TasmaSpawner spawner = Spawner;
		// Probability 100 makes every spawn a bonus can, and only the Plus5 and Minus5 prefabs
		// remain.
		spawner.PrawdopodobienstwoBonusa = 100;
		spawner.RandomCanPrefabs = spawner.RandomCanPrefabs.Take(2).ToArray();
		var seen = new HashSet<Puszka.eBonus>();
		for(int i = 0; i < 8; i++) {
			Host.Run(2.5f);
			// Loose cans have no parent; finding exactly one every 2.5 s shows the spawner waits
			// until the destroyed can has cleared the entry.
			Puszka[] singles = Object.FindObjectsOfType(typeof(Puszka)).Cast<Puszka>().Where(p => !p.transform.parent).ToArray();
			Assert.Single(singles);
			seen.Add(singles[0].Bonus);
			Object.Destroy(singles[0].gameObject);
		}
		Assert.Equal(new[] { Puszka.eBonus.Plus5, Puszka.eBonus.Minus5 }, seen.OrderBy(b => b));
	}
}
