// The game services wrapper (TGameCenterWrapper) on the Play Games stand-in, from the example's scenes.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameServicesTests
{
	static TGameCenterWrapper Menu()
	{
		Device.Start("English");
		Device.Command("wait 3");
		return TGameCenterWrapper.singleton;
	}

	static void SignIn()
	{
		TGameCenterWrapper.LoginToGameCenter();
		// Sign-in completes on the frame after the login call.
		Host.Frame();
	}

	// A restart of the app: it pauses (the wrapper saves), quits, and a new wrapper starts on the saved prefs.
	static TGameCenterWrapper Restart()
	{
		Host.Pause(true);
		// Unity defers Object.Destroy to the end of the frame, hence the Frame before the new
		// wrapper is added.
		Object.Destroy(TGameCenterWrapper.singleton.gameObject);
		Host.Frame();
		new GameObject("GameCenter").AddComponent<TGameCenterWrapper>();
		return TGameCenterWrapper.singleton;
	}

	/// <summary>
	/// Gives the log entries after the first n; callers take n as the count before an action.
	/// </summary>
	static string[] LogSince(int n) { return Host.Log.Skip(n).ToArray(); }

	static byte[] Png(int width)
	{
		byte[] b = new byte[24];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(b, 0);
		// Writes width into bytes 18 and 19, high byte first: width 64 gives 0 and 64.
		b[18] = (byte)(width >> 8); b[19] = (byte)width; b[23] = 64;
		return b;
	}

	[Fact]
	public void FailedSignInDropsTheUiAndCanSubmitDataAlerts()
	{
		TGameCenterWrapper w = Menu();
		Host.Reachability = NetworkReachability.NotReachable;
		// Offline, the check fails with the no-connection alert.
		Assert.False(TGameCenterWrapper.CanSubmitData(true));
		w.ShowLeaderboard();
		Host.Frame();
		Assert.Contains("PlayGames: sign-in failed, no internet connection", Host.Log);
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Online but not signed in, it fails with the login alert.
		Assert.False(TGameCenterWrapper.CanSubmitData(true));
		int n = Host.Log.Count;
		SignIn();
		Assert.True(TGameCenterWrapper.CanSubmitData(true));
		Assert.Equal(new[] { "Alert: Error! | No internet connection! [OK]", "Alert: Error! | Please login to Game Center! [OK]" },
			Host.Log.Where(l => l.StartsWith("Alert")));
		// The check that passes after sign-in adds nothing to the log; only the sign-in line is
		// new.
		Assert.Equal(new[] { "PlayGames: signed in g01" }, LogSince(n));
	}

	[Fact]
	public void ScoresKeepTheBestAcrossARestartUntilTheServiceConfirms()
	{
		TGameCenterWrapper w = Menu();
		w.ReportScore(500, "CK2_TargetMode");
		w.ReportScore(300, "CK2_TargetMode");
		// Scores reported before sign-in are held back. Of 500 and 300, only the best, 500, is
		// sent after the restart.
		Assert.Null(PlayGameServices.SubmittedScore("LEADERBOARD_TARGET_MODE_ID"));
		w = Restart();
		SignIn();
		w.SubmitSavedScore();
		Assert.Equal(500, PlayGameServices.SubmittedScore("LEADERBOARD_TARGET_MODE_ID"));
		Host.Frame();
		w.ReportScore(600, "CK2_TargetMode");
		// Once signed in, a new score goes straight to the service.
		Assert.Equal(600, PlayGameServices.SubmittedScore("LEADERBOARD_TARGET_MODE_ID"));
		Host.Frame();
		int n = Host.Log.Count;
		// After the confirming frame, no saved score is left to send.
		w.SubmitSavedScore();
		Assert.Empty(LogSince(n));
	}

	[Fact]
	public void AchievementsAreCachedResentByStepsAndNotAwardedAgainAfterARestart()
	{
		TGameCenterWrapper w = Menu();
		w.AwardAchievement("CK2_H01");
		w.AwardAchievement("CK2_M03", 7f);
		w = Restart();
		SignIn();
		int n = Host.Log.Count;
		w.AwardAchievement("CK2_H01");
		// H01 is already cached as awarded, so a second award sends nothing.
		Assert.Empty(LogSince(n));
		w.ShowAchievements();
		Assert.Equal(new[] { "PlayGames: unlock achievement ACHIEVEMENT_H01_ID", "PlayGames: increment achievement ACHIEVEMENT_M03_ID by 7",
			"PlayGames: show achievements" }, LogSince(n));
		Host.Frame();
		w.AwardAchievement("CK2_M03", 10f);
		// The second award of 10 leaves 10 completed steps, not 7 + 10, so the value acts as a
		// total.
		Assert.Equal(10, PlayGameServices.CompletedSteps("ACHIEVEMENT_M03_ID"));
		Host.Frame();
		n = Host.Log.Count;
		w.ShowAchievements();
		Assert.Equal(new[] { "PlayGames: show achievements" }, LogSince(n));
		Assert.True(PlayGameServices.IsUnlocked("ACHIEVEMENT_H01_ID"));
	}

	[Fact]
	public void FriendsToBeatAreSortedSavedPerBoardAndShowTheirPhotos()
	{
		TGameCenterWrapper w = Menu();
		const string url = "content://com.google.android.gms.games/avatars/b";
		PlayGameServices.AddScore("LEADERBOARD_TIME_ATTACK_ID", new GPGScore { playerId = "a", displayName = "A", value = 300 });
		PlayGameServices.AddScore("LEADERBOARD_TIME_ATTACK_ID", new GPGScore { playerId = "b", displayName = "B", avatarUrl = url, value = 100 });
		SignIn();
		w.ReportScore(200, "CK2_TimeAttack");
		Host.Frame();
		w.RetrieveFriendToBeatAndChallenge("CK2_TimeAttack", 200);
		Host.Frame();
		// The friend given is the lowest score above the one passed in. 150 gives a (300), 50
		// gives b (100) rather than a, and 301 tops every friend, giving null.
		Assert.Equal("a", w.GetFriendToBeat(150)._Id);
		Assert.Equal("b", w.GetFriendToBeat(50)._Id);
		Assert.Null(w.GetFriendToBeat(301));
		Assert.Null(w.GetPlayerPhoto("b"));
		File.WriteAllBytes(IDToolkit.AvatarPath(url), Png(32));
		// A 32-wide file still gives no photo; a 64-wide one does.
		Assert.Null(w.GetPlayerPhoto("b"));
		File.WriteAllBytes(IDToolkit.AvatarPath(url), Png(64));
		Assert.Equal(64, w.GetPlayerPhoto("b").width);
		w = Restart();
		w.RetrieveFriendToBeatAndChallenge("CK2_TargetMode", 0);
		// No frame runs after these calls, so the counts come from the lists saved per board
		// before the restart: none for TargetMode and three for TimeAttack.
		Assert.Equal(0, w.NumFriendsToBeat);
		w.RetrieveFriendToBeatAndChallenge("CK2_TimeAttack", 0);
		Assert.Equal(3, w.NumFriendsToBeat);
		Assert.Equal("a", w.GetFriendToBeat(150)._Id);
	}
}
