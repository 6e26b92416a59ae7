// Stand-in for the Google Play Games plugin (a sign-in service): one local player, kept for the run; answers come through GPGManager events a frame later.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PlayGameServices
{
	static GPGPlayerInfo player;
	static bool signedIn;
	// leaderboard id -> player id -> that player's best score
	static Dictionary<string, Dictionary<string, GPGScore>> boards;
	// achievement definitions in the order they were added
	static List<GPGAchievementMetadata> achievements;

	static PlayGameServices()
	{
		Clear();
		Host.Resetting += Clear;
	}

	static void Clear()
	{
		player = new GPGPlayerInfo { playerId = "g01", name = "Player", avatarUrl = string.Empty };
		signedIn = false;
		boards = new Dictionary<string, Dictionary<string, GPGScore>>();
		achievements = new List<GPGAchievementMetadata>();
	}

	static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

	static string Refusal { get { return !Online ? "no internet connection" : "not signed in"; } }

	static GPGAchievementMetadata Achievement( string id ) { return achievements.Find( a => a.achievementId == id ); }

	static Dictionary<string, GPGScore> Board( string id )
	{
		Dictionary<string, GPGScore> board;
		if( !boards.TryGetValue( id, out board ) ) boards[ id ] = board = new Dictionary<string, GPGScore>();
		return board;
	}

	// ---------------- the plugin's API (what the game calls) ----------------
	// The game passes three settings after its client id; the stand-in needs none of them.
	public static void init( string clientId, bool setting1, bool setting2, bool setting3 )
	{
	}

	public static bool isSignedIn() { return signedIn; }

	public static void authenticate()
	{
		if( !Online )
		{
			Host.Later( () => { Host.Output( "PlayGames: sign-in failed, no internet connection" ); GPGManager.RaiseAuthenticationFailed( "no internet connection" ); } );
			return;
		}
		string id = player.playerId;
		Host.Later( () => { signedIn = true; Host.Output( "PlayGames: signed in " + id ); GPGManager.RaiseAuthenticationSucceeded( id ); } );
	}

	public static void signOut() { signedIn = false; Host.Output( "PlayGames: signed out" ); }

	public static void showLeaderboard( string leaderboardId, GPGLeaderboardTimeScope scope )
	{
		if( signedIn ) Host.Output( "PlayGames: show leaderboard " + leaderboardId );
	}

	public static void showLeaderboards() { if( signedIn ) Host.Output( "PlayGames: show leaderboards" ); }

	public static void showAchievements() { if( signedIn ) Host.Output( "PlayGames: show achievements" ); }

	public static void submitScore( string leaderboardId, long score )
	{
		if( !signedIn || !Online )
		{
			string error = Refusal;
			Host.Later( () => GPGManager.RaiseSubmitScoreFailed( leaderboardId, error ) );
			return;
		}
		Host.Output( "PlayGames: submit score " + leaderboardId + " " + score );
		Dictionary<string, GPGScore> board = Board( leaderboardId );
		GPGScore best;
		if( !board.TryGetValue( player.playerId, out best ) || best.value < score )
		{
			board[ player.playerId ] = new GPGScore { playerId = player.playerId, displayName = player.name, avatarUrl = player.avatarUrl, value = score };
		}
		Host.Later( () => GPGManager.RaiseSubmitScoreSucceeded( leaderboardId ) );
	}

	// Every score on the board, best first, whatever the two switches after the scope say.
	public static void loadScoresForLeaderboard( string leaderboardId, GPGLeaderboardTimeScope scope, bool switch1, bool switch2 )
	{
		if( !signedIn || !Online )
		{
			string error = Refusal;
			Host.Later( () => GPGManager.RaiseLoadScoresFailed( leaderboardId, error ) );
			return;
		}
		List<GPGScore> list = Board( leaderboardId ).Values.OrderByDescending( s => s.value )
			.Select( s => new GPGScore { playerId = s.playerId, displayName = s.displayName, avatarUrl = s.avatarUrl, value = s.value } ).ToList();
		for( int i = 0; i < list.Count; ++i )
		{
			// Equal values share a rank (1, 2, 2, 4).
			list[ i ].rank = i > 0 && list[ i ].value == list[ i - 1 ].value ? list[ i - 1 ].rank : i + 1;
		}
		Host.Later( () => GPGManager.RaiseLoadScoresSucceeded( list ) );
	}

	// The flag after the id changes nothing here.
	public static void unlockAchievement( string achievementId, bool flag )
	{
		GPGAchievementMetadata a = Achievement( achievementId );
		if( !signedIn ) return;
		if( a == null ) { Host.Output( "PlayGames: unknown achievement " + achievementId ); return; }
		Host.Output( "PlayGames: unlock achievement " + achievementId );
		bool newly = !a.isUnlocked;
		a.isUnlocked = true;
		a.completedSteps = a.totalSteps;
		Host.Later( () => GPGManager.RaiseUnlockAchievementSucceeded( achievementId, newly ) );
	}

	public static void incrementAchievement( string achievementId, int steps )
	{
		GPGAchievementMetadata a = Achievement( achievementId );
		if( !signedIn ) return;
		if( a == null ) { Host.Output( "PlayGames: unknown achievement " + achievementId ); return; }
		Host.Output( "PlayGames: increment achievement " + achievementId + " by " + steps );
		a.completedSteps = System.Math.Min( a.totalSteps, a.completedSteps + steps );
		bool newly = !a.isUnlocked && a.completedSteps >= a.totalSteps;
		if( newly ) a.isUnlocked = true;
		Host.Later( () => GPGManager.RaiseIncrementAchievementSucceeded( achievementId, newly ) );
	}

	// Copies: the game changes completedSteps on what it gets.
	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		if( !signedIn ) return new List<GPGAchievementMetadata>();
		return achievements.Select( a => new GPGAchievementMetadata { achievementId = a.achievementId, completedSteps = a.completedSteps, totalSteps = a.totalSteps, isUnlocked = a.isUnlocked } ).ToList();
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		if( !signedIn ) return null;
		return new GPGPlayerInfo { playerId = player.playerId, name = player.name, avatarUrl = player.avatarUrl };
	}

	// ---------------- host/test side (not the plugin's API) ----------------
	// Another player's score on a leaderboard (kept if better than that player's earlier one).
	public static void AddScore( string leaderboardId, GPGScore score )
	{
		Dictionary<string, GPGScore> board = Board( leaderboardId );
		GPGScore old;
		if( !board.TryGetValue( score.playerId, out old ) || old.value < score.value ) board[ score.playerId ] = score;
	}

	// totalSteps 0 or 1: a plain achievement; more: an incremental one.
	public static void AddAchievement( string id, int totalSteps )
	{
		if( Achievement( id ) == null ) achievements.Add( new GPGAchievementMetadata { achievementId = id, totalSteps = totalSteps } );
	}

	// The local player's best submitted score on a leaderboard, or null if none.
	public static long? SubmittedScore( string leaderboardId )
	{
		GPGScore s;
		return boards.ContainsKey( leaderboardId ) && boards[ leaderboardId ].TryGetValue( player.playerId, out s ) ? s.value : (long?)null;
	}

	public static bool IsUnlocked( string achievementId ) { GPGAchievementMetadata a = Achievement( achievementId ); return a != null && a.isUnlocked; }

	public static int CompletedSteps( string achievementId ) { GPGAchievementMetadata a = Achievement( achievementId ); return a != null ? a.completedSteps : 0; }
}
