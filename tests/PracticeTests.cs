// Practice (target) mode, scene 2: zones, the multiplier, thrown targets, the bonus can and the record.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PracticeTests
{
	static GameStatusPractice Gs { get { return GameStatusPractice.instance; } }

	// From start-up to the menu, signed in or not; then, unless from the menu, straight into scene 2.
	static void Open(bool signIn, int record = 0)
	{
		Device.Start("English");
		Device.Command("wait 3");
		if(signIn) Device.Command("tap 0.42 0.9");
		Device.Command("wait 1");
		if(record > 0) SecurePrefs.SetInt("HighScorePractice", record);
		Application.LoadLevel(2);
		Device.Command("wait 1.5");
	}

	// The target waiting for a ball: standing, sliding or thrown (a split one is a trigger, a knocked one spins).
	static Transform Target()
	{
		for(;; Host.Frame(Device.FrameTime)) {
			TarczaRozpad t = Object.FindObjectsOfType(typeof(TarczaRozpad)).Cast<TarczaRozpad>()
				.LastOrDefault(x => !x.collider.isTrigger && (x.rigidbody.isKinematic || x.rigidbody.angularVelocity == Vector3.zero && x.transform.position.z < 1));
			if(t) return t.transform;
		}
	}

	// A user's throw at t, off its centre by (dx, dy) on its face (dz before its centre): the swipe is
	// picked by the throw rules and, for a sliding or flying t, where t will be when the ball gets there.
	static void Throw(Transform t, float dx, float dy, float dz = -0.55f)
	{
		Vector3 p0 = t.position;
		Host.Frame(Device.FrameTime);
		Rigidbody rb = t.rigidbody;
		Vector3 p1 = t.position + new Vector3(dx, dy, dz), v = rb.isKinematic ? (t.position - p0) * 30f : rb.velocity;
		Vector3 g = rb.isKinematic ? Vector3.zero : Physics.gravity;
		AnimationCurve conv = Scenes.Converter();
		float err = 1e9f; int wait = 0; string swipe = null;
		for(int d = 0; d < 45; d++)
			for(int f = 6; f <= 60; f += 3)
				for(float y2 = 0.22f; y2 <= 1f; y2 += 0.005f) {
					int last = 0;
					for(int i = 1; i <= f; i++) if(0.1f + (y2 - 0.1f) * i / f <= 0.15f) last = i;
					float speed = (1.2f - Mathf.Clamp((f + 1 - last) / 30f, 0.2f, 1.2f)) * 34f + 16f;
					float kat = (conv.Evaluate(speed) + Mathf.Clamp(y2 - 0.3f, 0f, 0.8f) / 0.8f * 13.5f) * Mathf.Deg2Rad;
					Vector3 at = p1; float s = 0;
					for(int k = 0; k < 3; k++) {
						s = (at.z + 5f) / (speed * Mathf.Cos(kat));
						float u = (d + f + 2) / 30f + s;
						at = p1 + v * u + g * (0.5f * u * u);
					}
					float e = Mathf.Abs(-4f + speed * Mathf.Sin(kat) * s - 4.905f * s * s - at.y);
					if(e < err) {
						err = e; wait = d;
						float sx = 0.5f + at.x / (1f + 0.09f * (at.z + 5f) / Mathf.Cos(kat)) / 16.6667f;
						swipe = string.Format(CultureInfo.InvariantCulture, "swipe {0} 0.1 {0} {1} {2}", sx, y2, f / 60f);
					}
				}
		if(wait > 0) Host.Run(wait / 60f, Device.FrameTime);
		int points = Gs.Points;
		Device.Command(swipe);
		for(int n = 0; n < 90 && Gs.Points == points && Object.FindObjectOfType(typeof(Ball)); n++) Host.Frame(Device.FrameTime);
	}

	static string Tap(Vector2 at)
	{
		return Device.Command(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", at.x, at.y));
	}

	static int Seconds()
	{
		string[] p = Gs.TimeText.text.Split(':');
		return int.Parse(p[0]) * 60 + int.Parse(p[1]);
	}

	static void Score(int points, int bonus)
	{
		Assert.Equal(points, Gs.Points);
		Assert.Equal(bonus, Gs.Bonus);
	}

	[Fact]
	public void PracticeRoundFromTheMenu()
	{
		Device.Start("English");
		Device.Command("wait 3");
		Device.Command("tap 0.42 0.9");
		float x = 0.5f + Scenes.MenuBlockX(MenuButton.eButtons.Practice) / 2.35f / 16.6667f;
		Device.Command(string.Format(CultureInfo.InvariantCulture, "swipe {0} 0.1 {0} 0.5 0.2", x));
		Device.Command("wait 4.5");
		Assert.Equal(2, Application.loadedLevel);
		int s = Seconds();
		Throw(Target(), 0, 0);
		Score(5, 2);
		Throw(Target(), 0.9f, 0);
		Score(9, 1);
		Assert.True(Seconds() < s);
		// In the background the round gets no frames.
		s = Seconds();
		Device.Command("pause");
		Device.Command("wait 3");
		Device.Command("resume");
		Assert.Equal(s, Seconds());

		while(!Object.FindObjectOfType(typeof(Puszka))) Host.Frame(Device.FrameTime);
		float t0 = Time.time;
		s = Seconds();
		Throw(((Component)Object.FindObjectOfType(typeof(Puszka))).transform, 0, 0, -0.7f);
		Assert.InRange(Seconds() - s + (Time.time - t0) / 2, 8.5f, 11.5f);

		Device.Command("wait 60");
		Assert.Contains("GAME OVER", Host.ScreenTexts());
		Device.Command("swipe 0.5 0.1 0.5 0.5 0.2");
		Assert.Null(Object.FindObjectOfType(typeof(Ball)));
		Assert.Equal(9, SecurePrefs.GetInt("HighScorePractice", 0));
		Assert.Equal(9L, PlayGameServices.SubmittedScore("LEADERBOARD_TARGET_MODE_ID"));

		// The game-over buttons: Again plays a round more, showing the record; Menu goes back to the menu.
		Tap(Scenes.GameOverAgain);
		Device.Command("wait 2");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("Best: 9", Host.ScreenTexts());
		Device.Command("wait 62");
		Tap(Scenes.GameOverMenu);
		Device.Command("wait 2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(9, SecurePrefs.GetInt("HighScorePractice", 0));
		Assert.Equal(1, PlayGameServices.CompletedSteps("ACHIEVEMENT_M03_ID"));
	}

	[Fact]
	public void BullseyesRaiseTheMultiplierAndLossesResetIt()
	{
		Open(true);
		int[] points = { 5, 15, 35, 65 }, bonus = { 2, 4, 6, 8 };
		for(int i = 0; i < 4; i++) {
			Throw(Target(), 0, 0);
			Score(points[i], bonus[i]);
		}
		// At 8 targets are thrown up from below, from either side towards the middle.
		Transform t = Target();
		Assert.True(t.rigidbody.velocity.y > 0 && t.rigidbody.velocity.x * t.position.x < 0);
		Throw(t, 0, 0);
		Score(105, 8);
		Assert.True(PlayGameServices.IsUnlocked("ACHIEVEMENT_M00_ID"));
		Device.Command("wait 3");
		Score(105, 1);
		Throw(Target(), 0, 0);
		Score(110, 2);
		Device.Command("swipe 0.73 0.1 0.73 0.5 0.2");
		Device.Command("wait 2");
		Score(110, 1);
	}

	[Fact]
	public void ThrownTargetsMirrorFromEitherSide()
	{
		Open(false);
		Gs.Bonus = 8;
		for(int i = 0; i < 6; i++) Object.Instantiate(Gs.TargetPrefab);
		Device.Command("wait 0.0167");
		Rigidbody[] thrown = Object.FindObjectsOfType(typeof(TarczaRozpad)).Cast<TarczaRozpad>()
			.Where(t => t.transform.position.z < 1).Select(t => t.rigidbody).ToArray();
		Assert.Equal(6, thrown.Length);
		foreach(Rigidbody rb in thrown)
			Assert.True(Mathf.Abs(Mathf.Abs(rb.transform.position.x) - 3) < 0.3f && rb.velocity.x * rb.transform.position.x < 0);
		Assert.Contains(thrown, rb => rb.transform.position.x > 0);
		Assert.Contains(thrown, rb => rb.transform.position.x < 0);
	}

	[Fact]
	public void ABeatenRecordShowsTheBannerAndIsKept()
	{
		Open(false, 3);
		Throw(Target(), 0, 0);
		Assert.True(Gs.NewRecord.activeSelf);
		Device.Command("wait 60");
		Assert.Equal(5, SecurePrefs.GetInt("HighScorePractice", 0));
	}
}
