// Stand-in for the Google Play Games plugin's event hub: PlayGameServices answers through these events.
using System;
using System.Collections.Generic;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<string> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, bool> incrementAchievementSucceededEvent;

	static GPGManager()
	{
		// Subscribers left from objects of a previous run are dropped on Host.Reset.
		UnityEngine.Host.Resetting += () =>
		{
			authenticationSucceededEvent = null; authenticationFailedEvent = null;
			submitScoreSucceededEvent = null; submitScoreFailedEvent = null;
			loadScoresSucceededEvent = null; loadScoresFailedEvent = null;
			unlockAchievementSucceededEvent = null; incrementAchievementSucceededEvent = null;
		};
	}

	/// <summary>
	/// The plugin raises these events when the device service answers; here only these raisers fire
	/// them, and PlayGameServices calls them through Host.Later after each request.
	/// </summary>
	internal static void RaiseAuthenticationSucceeded( string playerId ) { authenticationSucceededEvent?.Invoke( playerId ); }
	internal static void RaiseAuthenticationFailed( string error ) { authenticationFailedEvent?.Invoke( error ); }
	internal static void RaiseSubmitScoreSucceeded( string id ) { submitScoreSucceededEvent?.Invoke( id ); }
	internal static void RaiseSubmitScoreFailed( string id, string error ) { submitScoreFailedEvent?.Invoke( id, error ); }
	internal static void RaiseLoadScoresSucceeded( List<GPGScore> scores ) { loadScoresSucceededEvent?.Invoke( scores ); }
	internal static void RaiseLoadScoresFailed( string id, string error ) { loadScoresFailedEvent?.Invoke( id, error ); }
	internal static void RaiseUnlockAchievementSucceeded( string id, bool newlyUnlocked ) { unlockAchievementSucceededEvent?.Invoke( id, newlyUnlocked ); }
	internal static void RaiseIncrementAchievementSucceeded( string id, bool newlyUnlocked ) { incrementAchievementSucceededEvent?.Invoke( id, newlyUnlocked ); }
}
