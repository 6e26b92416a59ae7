// The letter-can minigame (scene 5): the run from the menu, and the letter, multiplier, slow-motion, pause and end rules.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MinigameTests
{
	static CanHitManager M;

	static int I(string field) { return Convert.ToInt32(typeof(CanHitManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(M)); }

	static float Passed() { return (float)typeof(CanHitManager).GetField("m_fTimePassed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(M); }

	// Straight into scene 5 from the menu, past the advert.
	static void Play()
	{
		Device.Start("English");
		Device.Command("wait 3");
		Application.LoadLevel(5);
		Device.Command("wait 1");
		// This tap leaves the advert and starts the run.
		Device.Command("tap 0.5 0.3");
		Device.Command("wait 1");
		M = (CanHitManager)Object.FindObjectOfType(typeof(CanHitManager));
	}

	// Frames until a can of type T on screen passes the check.
	static T Find<T>(Func<T, bool> ok) where T : Component
	{
		// Checks up to 3000 frames of Device.FrameTime, looking at every T within 7 units of the
		// centre in x. It throws when none passes.
		for(int i = 0; i < 3000; i++, Host.Frame(Device.FrameTime))
			foreach(T c in Object.FindObjectsOfType(typeof(T)).Cast<T>())
				if(Math.Abs(c.transform.position.x) < 7 && ok(c)) return c;
		throw new Exception("no " + typeof(T).Name);
	}

	static CharCan Letter(int index, bool wanted = true)
	{
		// Finds an unhit letter can with no point value whose letter matches the word's letter at
		// index, or does not match it when wanted is false.
		return Find<CharCan>(c => !c.HitByBall && c.Points == 0 && (c.SavedChar == Scenes.MinigameWord[index]) == wanted);
	}

	// A thrown ball (the scene's prefab) flying into the can from just in front of it; its first can is that one.
	static void Hit(Component can)
	{
		GameObject ball = (GameObject)Object.Instantiate(SwipeControlTA.instance.Bullet);
		ball.transform.position = can.transform.position - Vector3.forward;
		ball.rigidbody.velocity = Vector3.forward * 20;
		// Waits up to 30 frames, stopping as soon as the ball has hit a can.
		for(int i = 0; i < 30 && ball.GetComponent<Ball>().NumHitCans == 0; i++) Host.Frame(Device.FrameTime);
		// Gone before it could bounce into another can.
		Object.Destroy(ball);
		Host.Frame(Device.FrameTime);
	}

	static string[] Display()
	{
		CanHitDisplay d = (CanHitDisplay)Object.FindObjectOfType(typeof(CanHitDisplay));
		return new[] { d._PointsText.text, d._WordText.text, d._MultiplierText.text };
	}

	static CharCan[] Unhit() { return Object.FindObjectsOfType(typeof(CharCan)).Cast<CharCan>().Where(c => !c.HitByBall).ToArray(); }

	// The last letter hit with another can on the shelves, to see that one turn into a point can.
	static void CompleteWord()
	{
		int last = Scenes.MinigameWord.Length - 1;
		for(int i = 0; i < last; i++) Hit(Letter(i));
		// The last letter is taken only while another unhit can remains, so a point can is left to
		// see.
		Hit(Find<CharCan>(c => !c.HitByBall && c.Points == 0 && c.SavedChar == Scenes.MinigameWord[last] && Unhit().Length > 1));
	}

	[Fact]
	public void MinigameFromTheMenuRunsUntilTimeUp()
	{
		Device.Start("English");
		Device.Command("wait 3");
		float sx = Scenes.MenuBlockX(MenuButton.eButtons.AdsCK3) / 2.35f / (10f * 800 / 480) + 0.5f;
		Device.Command(string.Format(CultureInfo.InvariantCulture, "swipe {0} 0.1 {0} 0.6 0.2", sx));
		Device.Command("wait 3");
		Assert.Equal(5, Application.loadedLevel);
		Assert.DoesNotContain("Page 3", Host.ScreenTexts());
		Device.Command("swipe 0.8 0.5 0.2 0.5 0.1");
		Device.Command("wait 1");
		Assert.Contains("Page 3", Host.ScreenTexts());
		// Right after Play: 0 points, no letters of "CAN" hit, multiplier x1.
		Assert.Contains(" | 0 | <color=yellow></color>CAN | x1 | C", Device.Command("tap 0.5 0.3") + Device.Command("wait 1"));
		// The display: points, the word with the letters hit set apart, the multiplier.
		Hit(Letter(0));
		Assert.Equal(new[] { "1", "<color=yellow>C</color>AN", "x1" }, Display());
		Hit(Letter(1, false));
		// A wrong letter resets the word but keeps the point.
		Assert.Equal(new[] { "1", "<color=yellow></color>CAN", "x1" }, Display());
		CompleteWord();
		// From 1 point, C, A and N score 1 + 2 + 3, giving 7, and the multiplier doubles.
		Assert.Equal(new[] { "7", "<color=yellow></color>CAN", "x2" }, Display());
		Assert.Contains("Paused", Device.Command("pause") + Device.Command("resume"));
		Device.Command("wait 70");
		Device.Command("tap 0.5 0.5");
		string over = Device.Command("wait 70");
		Assert.Contains("Game over", over);
		Assert.Contains("Game Over", over);
		Assert.Contains("New hi-score: 7", over);
		// The tap at (0.5, 0.6) starts a new run from 0 points with no hi-score line.
		over = Device.Command("tap 0.5 0.6");
		Assert.DoesNotContain("Game over", over);
		Assert.Contains(" | 0 | <color=yellow></color>CAN | x1", over);
		Assert.DoesNotContain("New hi-score", over);
		// The tap near the top-left corner returns to scene 1.
		Assert.Contains("[scene 1]", Device.Command("tap 0.1 0.92"));
	}

	[Fact]
	public void TheAdvertSliderEndsNoDragItRefused()
	{
		Device.Start("English");
		Device.Command("wait 3");
		Application.LoadLevel(5);
		Device.Command("wait 0.1");
		ImageSliderComponent slider = ((DialogGameAdvertise)Object.FindObjectOfType(typeof(DialogGameAdvertise)))._Slider;
		// Sliding in, then hidden after Play: a drag end then neither cuts the slide nor brings the pages back.
		slider.EvEndDrag(Vector3.zero);
		Assert.False(slider.CanDrag);
		Device.Command("wait 1");
		Device.Command("tap 0.5 0.3");
		Device.Command("wait 1");
		slider.EvEndDrag(Vector3.zero);
		Assert.False(slider.Enable);
		Assert.All(slider._Images, i => Assert.False(i.gameObject.activeSelf));
	}

	[Fact]
	public void LettersInOrderScoreByPositionAndAddSecondsAWrongOneRestartsTheWord()
	{
		Play();
		Hit(Letter(0));
		Hit(Letter(1));
		// C then A score 1 + 2 = 3 and add a second each, and the current letter index is 2.
		Assert.Equal(new[] { 3, 2, 2 }, new[] { I("m_nPoints"), I("m_nExtraTime"), I("m_nCurrentLetter") });
		Hit(Letter(2, false));
		// A wrong letter sets the index back to 0 but keeps points and seconds.
		Assert.Equal(new[] { 3, 2, 0 }, new[] { I("m_nPoints"), I("m_nExtraTime"), I("m_nCurrentLetter") });
		Hit(Letter(0));
		// C again scores 1, giving 4.
		Assert.Equal(4, I("m_nPoints"));
	}

	[Fact]
	public void TheWholeWordRaisesTheMultiplierAndSlowsTimeWithPointCans()
	{
		Play();
		CompleteWord();
		Assert.Equal(new[] { 6, 2, 0 }, new[] { I("m_nPoints"), I("m_nMultiplier"), I("m_nCurrentLetter") });
		// A whole word doubles the multiplier and halves the time scale, and the unhit cans become
		// +1 point cans.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotEmpty(Unhit());
		Assert.All(Unhit(), c => Assert.Equal("+1", c.GetComponentInChildren<TextMesh>().text));
		float passed = Passed();
		Device.Command("wait 1");
		// The game clock stays still during slow motion.
		Assert.Equal(passed, Passed());
		Hit(Find<CharCan>(c => !c.HitByBall && c.Points == 1));
		// A point can adds 1, not multiplied by 2.
		Assert.Equal(7, I("m_nPoints"));
		Device.Command("wait 5");
		// Five seconds later the time scale is 2, and the clock runs again.
		Assert.Equal(2f, Time.timeScale);
		Assert.True(Passed() > passed);
		Hit(Letter(0));
		// With multiplier 2, C scores 1 × 2 = 2, giving 9.
		Assert.Equal(9, I("m_nPoints"));
		Hit(Letter(1, false));
		// A wrong letter drops the multiplier back to 1.
		Assert.Equal(1, I("m_nMultiplier"));
	}

	[Fact]
	public void APauseInSlowMotionHoldsItUntilTheResumeButton()
	{
		Play();
		CompleteWord();
		Device.Command("pause");
		Device.Command("resume");
		Device.Command("wait 10");
		// Pausing and resuming in slow motion leaves time stopped until the resume button is
		// tapped.
		Assert.Equal(0f, Time.timeScale);
		Device.Command("tap 0.5 0.5");
		Assert.Equal(0.5f, Time.timeScale);
		Device.Command("wait 5.5");
		// Slow motion then ends as before, with time scale 2.
		Assert.Equal(2f, Time.timeScale);
	}

	[Fact]
	public void TimeCanAddsSecondsHazardEndsTheGameAndOnlyABetterScoreIsKept()
	{
		Play();
		Hit(Letter(0));
		Hit(Find<TimeCan>(c => c.IsActive));
		// The letter adds 1 second and the time can 5, giving 6.
		Assert.Equal(6, I("m_nExtraTime"));
		Hit(Find<InstantKillCan>(c => c.Visible));
		Assert.Contains("Game over", Host.ScreenTexts());
		Assert.Equal(1, PlayerPrefs.GetInt("CK3HiScore"));
		// The hazard ends the game, and its 1 point is saved as the hi-score and reported.
		Assert.Contains("Report Score -> CK2_Minigame = 1", Host.Log);
		Device.Command("tap 0.5 0.6");
		Hit(Find<InstantKillCan>(c => c.Visible));
		Assert.Contains("Game over", Host.ScreenTexts());
		// The second run ends with 0 points, not better than 1, so nothing more is reported.
		Assert.Single(Host.Log, l => l.StartsWith("Report Score"));
	}
}
