/*
 * Wraps Google Play Games Services for a Unity game: sign-in, leaderboard scores, achievements and
 * a sorted "friends to beat" list built from leaderboard scores. Game-side names are mapped to
 * service IDs through dictionaries built in Awake, and inverted copies let the service's success
 * callbacks find the game-side name again. Scores and achievement progress are cached in memory
 * first and sent when the player is signed in. Success callbacks remove entries from those caches,
 * and whatever is left is written through PlayerPrefsWrapper on pause and read back in Awake.
 * Score loads are asynchronous: the request methods store the pending category or player ID in
 * fields, and EvRetrieveFriendsScoresDidLoad reads those fields when the scores arrive and clears
 * them.
 */
#define DEBUG_MODE

using UnityEngine;

using System;
using System.Collections.Generic;

public class TGameCenterWrapper : TSingleton<TGameCenterWrapper>
{

	/// <summary>
	/// Client ID passed to PlayGameServices.init in Awake.
	/// </summary>
	public const string GOOGLE_PLAY_CLIENT_ID = "YOUR_CLIENT_ID.apps.googleusercontent.com";
    /// <summary>
    /// Starts false and is exposed read-only through SystemAllowChallenges.
    /// </summary>
    bool	m_bSystemAllowChallenges = false;

	private class LeaderboardSettings
	{
		public bool		_IsSocial = false;
		public bool		_IsPersonalWindow = false;
		public string	_LeaderboardID = string.Empty;

		public LeaderboardSettings( bool bIsSocial, bool bIsPersonalWindow, string strleaderboardID )
		{
			_IsSocial = bIsSocial;
			_IsPersonalWindow = bIsPersonalWindow;
		}
	}
	/// <summary>
	/// High score passed to RetrieveFriendToBeatAndChallenge, kept for the duration of the pending
	/// request.
	/// </summary>
	private int													m_nHiScore = 0;
	/// <summary>
	/// Action run once after authentication succeeds. ShowLeaderboard() and ShowAchievements() set
	/// it when the player is not ready, so the request is repeated after sign-in. Both
	/// EvPlayerAuthenticated and EvAuthenticationFailed clear it.
	/// </summary>
	private Callback											m_LoginCallback = null;

	/// <summary>
	/// Game-side leaderboard name to service leaderboard ID. The field is static but is filled only
	/// by the singleton instance in Awake.
	/// </summary>
	private static Dictionary<string, string>					m_vLeaderboadDictionary	= null;
	/// <summary>
	/// One-shot achievements, which are unlocked whole through unlockAchievement.
	/// </summary>
	private static Dictionary<string, string>					m_vAchiementDictionary = null;
	/// <summary>
	/// Incremental achievements, which are advanced by step counts through incrementAchievement.
	/// </summary>
	private static Dictionary<string, string>					m_vIncrementAchiementDictionary = null;

	//---------------------- Szukane ---------------------------------
	private static Dictionary<string, string>					m_vInvertLeaderboadDictionary = null;
	/// <summary>
	/// Like the leaderboard map above, these inverted maps turn a service ID from a callback back
	/// into the game-side name used as a cache key.
	/// </summary>
	private static Dictionary<string, string>					m_vInvertAchiementDictionary = null;
	private static Dictionary<string, string>					m_vInvertIncrementAchiementDictionary = null;
	/// <summary>
	/// Service metadata keyed by service achievement ID and filled by RefreshGPGAchievements. Its
	/// completedSteps value is the baseline for computing how many steps to increment.
	/// </summary>
	private static Dictionary<string, GPGAchievementMetadata>	m_vGPGAchievementsDictionary = null;
	private static List<GPGAchievementMetadata>					m_vGPGAchievements = null;
	/// <summary>
	/// Set only by EvPlayerAuthenticated and cleared by failure or SignOut. IsGameCenterReady needs
	/// both this flag and the service's own signed-in state.
	/// </summary>
	private static bool 										m_bPlayerAuthentificated = false;
	/// <summary>
	/// Local player info fetched at authentication. It supplies the identifier, alias and avatar
	/// URL.
	/// </summary>
	private static GPGPlayerInfo								m_PlayerInfo = null;

	/// <summary>
	/// Filled by EvProfilePhotoLoaded and keyed by the player ID derived from the photo's file
	/// name.
	/// </summary>
	private Dictionary<string, GCFriend>						m_vFriends = new Dictionary<string, GCFriend>();
	/// <summary>
	/// Best unconfirmed score for each game-side leaderboard name. CacheScore keeps the maximum,
	/// and EvReportScoreFinished removes an entry once the service confirms it.
	/// </summary>
	private Dictionary<string, long>							m_vCashedLeaderboards = new Dictionary<string, long>();
	/// <summary>
	/// Achievements the game treats as done. AwardAchievement skips any key already present here,
	/// and LoadSavedAchievements restores the saved entries.
	/// </summary>
	private Dictionary<string, float>							m_vAchievements = new Dictionary<string, float>();
	/// <summary>
	/// Achievement progress not yet confirmed by the service, holding the last value reported for
	/// each name. Unlock and increment success callbacks remove entries.
	/// </summary>
	private Dictionary<string, float>							m_vCashedAchievements = new Dictionary<string, float>();

	/// <summary>
	/// Category of a pending friends-to-beat request. It is non-empty only between the request and
	/// the next non-empty score load.
	/// </summary>
	private string												m_strRetrieveCategoryFriendToBeat = string.Empty;
	/// <summary>
	/// Friends for the category in m_strFriendsToBeatLeaderboardID. After each load the list is
	/// sorted from highest to lowest value.
	/// </summary>
	private List<GCFriend>										m_vFriendsToBeat = new List<GCFriend>();
	
	/// <summary>
	/// Category whose friends are currently in m_vFriendsToBeat. It also serves as the PlayerPrefs
	/// key suffix when that list is saved.
	/// </summary>
	private string												m_strFriendsToBeatLeaderboardID = string.Empty;
	private string												m_strLeaderboardNamePostScore = string.Empty;
	/// <summary>
	/// Player whose score a pending load should report through
	/// EventRetrieveScoreForPlayerIDFinished. It is cleared once a matching score is found.
	/// </summary>
	private string 												m_strRetrieveScorePlayerID = string.Empty;

	/// <summary>
	/// Receives the category and the live m_vFriendsToBeat list, not a copy.
	/// </summary>
	public static event Action<string, List<GCFriend>> EventRetrieveFriendsToBeatFinished;

	/// <summary>
	/// Receives a new list of GCFriend objects built from the loaded scores.
	/// </summary>
	public static event Action<List<GCFriend>> EventRetrieveFriendsScoresFinished;

	public static event Action<GCFriend> EventRetrieveScoreForPlayerIDFinished;

	/// <summary>
	/// Receives the player ID derived from the loaded photo's file name.
	/// </summary>
	public static event Action<string> EventProfilePhotoLoaded;


	//================================================ GETERS & SETTERS ===================================================
	public bool SystemAllowChallenges { get { return m_bSystemAllowChallenges; } }
	/// <summary>
	/// Number of friends loaded for the current category.
	/// </summary>
	public int	NumFriendsToBeat { get { return m_vFriendsToBeat.Count; } }

	/// <summary>
	/// Only the singleton instance loads caches, subscribes to service events and builds the ID
	/// maps. Other instances just run the base Awake.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if( this == TSingleton<TGameCenterWrapper>.singleton )
		{
			// Saved caches are loaded before init, so SubmitSavedScore and SubmitSavedAchievements
			// can send them once the player is signed in.
			LoadSavedLeaderboards();
			LoadSavedAchievements();
			DontDestroyOnLoad( this.gameObject );

			// The same handlers are removed in OnDestroy under the same singleton condition, so
			// the pairs must be kept in step.
			GPGManager.authenticationSucceededEvent		+= EvPlayerAuthenticated;
			GPGManager.authenticationFailedEvent 		+= EvAuthenticationFailed;

			GPGManager.submitScoreSucceededEvent		+= EvReportScoreFinished;
			GPGManager.submitScoreFailedEvent 			+= EvReportScoreFailed;

			GPGManager.loadScoresSucceededEvent 		+= EvRetrieveFriendsScoresDidLoad;
			GPGManager.loadScoresFailedEvent 			+= EvLoadScoresForLeaderboardFailed;

			GPGManager.unlockAchievementSucceededEvent 			+= EvAwardAchievementSucceeded;
			GPGManager.incrementAchievementSucceededEvent 		+= EvAwardIncrementAchievementSucceeded;

			m_vLeaderboadDictionary = new Dictionary<string, string>
			{
					{ "CK2_TargetMode", 	"LEADERBOARD_TARGET_MODE_ID" },
					{ "CK2_ClassicMode", 	"LEADERBOARD_CLASSIC_MODE_ID" },
					{ "CK2_TimeAttack", 	"LEADERBOARD_TIME_ATTACK_ID" },
					{ "CK2_Minigame", 		"LEADERBOARD_MINIGAME_ID" }
			};

			// Dictionary.Add throws on a duplicate key, so each service ID may appear only once
			// among the values of the forward map.
			m_vInvertLeaderboadDictionary = new Dictionary<string, string>();
			foreach( KeyValuePair<string, string> coPair in m_vLeaderboadDictionary )
			{
				m_vInvertLeaderboadDictionary.Add( coPair.Value, coPair.Key );
			}

			m_vAchiementDictionary = new Dictionary<string, string>
			{
					{ "Ck2_E01", "ACHIEVEMENT_E01_ID" },
					{ "CK2_E04", "ACHIEVEMENT_E04_ID" },
					{ "CK2_E07", "ACHIEVEMENT_E07_ID" },
					{ "CK2_M00", "ACHIEVEMENT_M00_ID" },
					{ "CK2_M08", "ACHIEVEMENT_M08_ID" },
					{ "CK2_H01", "ACHIEVEMENT_H01_ID" },
					{ "CK2_H06", "ACHIEVEMENT_H06_ID" },
					{ "CK2_S02", "ACHIEVEMENT_S02_ID" }
			};

			m_vInvertAchiementDictionary = new Dictionary<string, string>();
			foreach( KeyValuePair<string, string> coPair in m_vAchiementDictionary )
			{
				m_vInvertAchiementDictionary.Add( coPair.Value, coPair.Key );
			}

			m_vIncrementAchiementDictionary	= new Dictionary<string, string>
			{
					{ "CK2_M03", "ACHIEVEMENT_M03_ID" },
					{ "CK2_H02", "ACHIEVEMENT_H02_ID" },
					{ "CK2_H03", "ACHIEVEMENT_H03_ID" }
			};

			m_vInvertIncrementAchiementDictionary = new Dictionary<string, string>();
			foreach( KeyValuePair<string, string> coPair in m_vIncrementAchiementDictionary )
			{
				m_vInvertIncrementAchiementDictionary.Add( coPair.Value, coPair.Key );
			}

			m_vGPGAchievementsDictionary = new Dictionary<string, GPGAchievementMetadata>();
			m_vGPGAchievements = new List<GPGAchievementMetadata>();

			// Runs after the maps and metadata containers exist, so any authentication callback
			// that follows can use them.
			PlayGameServices.init( GOOGLE_PLAY_CLIENT_ID,  false, true, true );
        }

	}

	/// <summary>
	/// Unsubscribes only on the instance that subscribed in Awake.
	/// </summary>
	protected override void OnDestroy()
	{
		if( this == TSingleton<TGameCenterWrapper>.singleton )
		{
			GPGManager.authenticationSucceededEvent -= EvPlayerAuthenticated;
			GPGManager.authenticationFailedEvent -= EvAuthenticationFailed;

			GPGManager.submitScoreSucceededEvent -=	EvReportScoreFinished;
			GPGManager.submitScoreFailedEvent -= EvReportScoreFailed;

			GPGManager.loadScoresSucceededEvent -= EvRetrieveFriendsScoresDidLoad;
			GPGManager.loadScoresFailedEvent -= EvLoadScoresForLeaderboardFailed;

			GPGManager.unlockAchievementSucceededEvent -= EvAwardAchievementSucceeded;
			GPGManager.incrementAchievementSucceededEvent -= EvAwardIncrementAchievementSucceeded;
		}

		base.OnDestroy();
	}

	/// <summary>
	/// Persists the in-memory caches when the app is paused; Awake reads them back on the next
	/// start.
	/// </summary>
	void OnApplicationPause( bool bPause )
	{
		if( bPause )
		{
			SaveCashedLeaderboards();
			SaveCashedAchievements();
			SaveFriendsToBeat();
		}
	}


	//------------------------------------------------ GAME CENTER ------------------------------------------------
	public static bool IsGameCenterReady()
	{
		// Both checks are required: the service may report sign-in before EvPlayerAuthenticated
		// has set the local flag.
		return m_bPlayerAuthentificated && PlayGameServices.isSignedIn();
	}

	public static void LoginToGameCenter()
	{
		// Only starts authentication; the outcome arrives later through EvPlayerAuthenticated or
		// EvAuthenticationFailed.
		if( !PlayGameServices.isSignedIn() )
		{
			PlayGameServices.authenticate();
		}
	}

	public static void SignOut()
	{
		if (PlayGameServices.isSignedIn()) {
			// The local flag is cleared before signing out, so IsGameCenterReady turns false at
			// once.
			m_bPlayerAuthentificated = false;
			PlayGameServices.signOut();
		}
	}

    public static bool CanSendChallengeOsVersion()
    {
        // Always returns false.
        return false;
    }

	public static string GetPlayerIdentifier()
	{
		// Returns empty until authentication has fetched the player info.
		return m_PlayerInfo != null ? m_PlayerInfo.playerId : string.Empty;
	}
	    
    public static string GetPlayerAlias()
    {
		return m_PlayerInfo != null ? m_PlayerInfo.name : string.Empty;
    }
	//-------------------------------------------------------------------------------------------------------

	//========================================= LEADERBOARDS =============================================


	public void ShowLeaderboard( string strLeaderboardID )
	{
		if( IsGameCenterReady() )
		{
			SubmitSavedScore();
			string strRealLeaderboard = string.Empty;
			// An unknown game-side name falls back to the list of all leaderboards.
			if( m_vLeaderboadDictionary.TryGetValue( strLeaderboardID, out strRealLeaderboard ) )
			{
				PlayGameServices.showLeaderboard( strRealLeaderboard, GPGLeaderboardTimeScope.AllTime );
			}
			else
			{
				PlayGameServices.showLeaderboards();
			}
		}
		else
		{
			// Only starts sign-in. No login callback is stored here, so the caller has to ask
			// again after authentication.
			LoginToGameCenter();
		}
	}

	public void ShowLeaderboard()
	{
		if( IsGameCenterReady() )
		{
			// Cached scores are submitted before the leaderboards screen is requested.
			SubmitSavedScore();
			PlayGameServices.showLeaderboards();
		}
		else
		{
			// This method is stored as the login callback and runs again from
			// EvPlayerAuthenticated.
			m_LoginCallback = ShowLeaderboard;
			LoginToGameCenter();
		}
	}

	public void ShowAchievements()
	{
		if( IsGameCenterReady() )
		{
			// Metadata is refreshed first, so SubmitSavedAchievements computes increments against
			// the service's current completedSteps.
			RefreshGPGAchievements();
			SubmitSavedAchievements();
			PlayGameServices.showAchievements();
		}
		else
		{
			m_LoginCallback = ShowAchievements;
			LoginToGameCenter();
		}
	}

    /// <summary>
    /// Reachability is checked before sign-in state, so an offline device always shows the
    /// connection alert rather than the login alert.
    /// </summary>
    public static bool CanSubmitData( bool bShowAlert )
    {
        if( Application.internetReachability == NetworkReachability.NotReachable )
        {
            if( bShowAlert == true )
            {
                EtceteraWrapper.showAlertWithTitleMessageAndButtons( "Error!", "No internet connection!", new string[]{ "OK" } );
            }
            return false;
        }
        else if( IsGameCenterReady() == false )
        {
            if( bShowAlert == true )
            {
                EtceteraWrapper.showAlertWithTitleMessageAndButtons( "Error!", "Please login to Game Center!", new string[]{ "OK" } );
            }
            return false;
        }
        return true;
    }
	
	public static void LoadProfilePhotoForLocalPlayer()
	{
	}
	
	/// <summary>
	/// Uses the avatar of the matching friend to beat, or otherwise the local player's avatar URL,
	/// even when strPlayedID is not the local player. A texture is built only if IDToolkit reports
	/// the avatar as loaded and its mapped file exists. Any exception yields null, and the caller
	/// receives the created texture.
	/// </summary>
	public Texture2D GetPlayerPhoto( string strPlayedID )
	{
		Texture2D cTexture = null;
		GCFriend cFriend = GetFriendToBeat( strPlayedID );
		string strURL = string.Empty;
		if( cFriend != null )
		{
			strURL = cFriend._AvatarPath;

		}else if( m_PlayerInfo != null )
		{
			strURL = m_PlayerInfo.avatarUrl;
		}
		if( strURL != string.Empty 
		    && IDToolkit.singleton.isAvatarLoaded( strURL ) )
		{
			string path = AvatarUrlToPath( strURL );
			try
			{
				if( path != string.Empty && System.IO.File.Exists( path ) )
				{
					byte[] texBytes = System.IO.File.ReadAllBytes( path );
					if( texBytes != null )
					{
						// LoadImage replaces the texture's size with the image's own size, so
						// 128x128 is only the starting size.
						cTexture = new Texture2D( 128, 128, TextureFormat.ARGB32, false );
						cTexture.LoadImage( texBytes );
					}
					// Images narrower than 64 pixels are discarded. For example, a 32-pixel image
					// returns null.
					if( cTexture != null && cTexture.width < 64 )
					{
						Destroy( cTexture );
						cTexture = null; 
					}
				}
				else
				{
					print( "File Does not exist!" );
				}
			}
			catch( Exception )
			{
				cTexture = null;
			}
		}

		return cTexture;
	}
	
	/// <summary>
	/// The score is cached before anything is sent, so it survives an offline or failed submission.
	/// Names not in the leaderboard map are cached but never sent.
	/// </summary>
	public void ReportScore( long lScore, string strLeaderboardName )
	{
		IDebug.log( "Report Score -> " + strLeaderboardName + " = " + lScore );

		CacheScore( lScore, strLeaderboardName );

		if( IsGameCenterReady() == true && m_vLeaderboadDictionary.ContainsKey( strLeaderboardName ) )
		{
			PlayGameServices.submitScore( m_vLeaderboadDictionary[ strLeaderboardName ], lScore );
		}
	}
	//========================================= ACHIEVEMENTS =============================================
	public void AwardAchievement( string strAchievementID )
	{
		// A one-shot award is recorded as 100 percent in both the completed set and the pending
		// cache. When the player is not ready, SubmitSavedAchievements unlocks it later from the
		// cache.
		if( !m_vAchievements.ContainsKey( strAchievementID ) )
		{
			m_vAchievements.Add( strAchievementID, 100f );
			
			CacheAchievements( strAchievementID, 100f );

			// Add if player id logged
			if( IsGameCenterReady() )
			{		
				if( m_vAchiementDictionary.ContainsKey( strAchievementID ) )
				{
					if( m_vAchiementDictionary.ContainsKey( strAchievementID ) )
					{
						PlayGameServices.unlockAchievement( m_vAchiementDictionary[ strAchievementID ], true );
					}
				}
				else
				{
					Debug.LogError("Nie ma achievementu o ID = " + strAchievementID );
				}
			}
		}
	}
	
	/// <summary>
	/// Progress is recorded as completed only at 100 or above, but it is always cached. For an
	/// incremental achievement, the value is treated as a step count, and only the part above the
	/// service's completedSteps is sent.
	/// </summary>
	public void AwardAchievement( string strAchievementID, float fPercent )
	{
		if( !m_vAchievements.ContainsKey( strAchievementID ) )
		{
			if( fPercent >= 100f )
			{
				m_vAchievements.Add( strAchievementID, fPercent );
			}
			
			CacheAchievements( strAchievementID, fPercent );

			// Add if player logged
			if( IsGameCenterReady() )
			{		
				string strIncAchievementID = string.Empty;
				
				if( m_vIncrementAchiementDictionary.TryGetValue( strAchievementID, out strIncAchievementID ) )
				{
					GPGAchievementMetadata cIncrementAchiements;
					int nIncrement = 0;

					if( m_vGPGAchievementsDictionary.TryGetValue( strIncAchievementID, out cIncrementAchiements ) )
					{
						// Example: fPercent 7.6 with 5 completed steps gives FloorToInt(2.6) = 2.
						// If the metadata is not loaded yet, nIncrement stays 0, nothing is sent,
						// and the cached value remains for SubmitSavedAchievements.
						nIncrement = Mathf.FloorToInt( fPercent - cIncrementAchiements.completedSteps );
					}
						
					if( nIncrement > 0 )
					{
						PlayGameServices.incrementAchievement( strIncAchievementID, nIncrement );
						// Raising the local completedSteps keeps a repeated call from sending the
						// same steps again before the next metadata refresh.
						cIncrementAchiements.completedSteps += nIncrement;
					}
				}
				else
				{
					// One-shot achievements passed through this overload also land here. If their
					// cached value is 100 or more, SubmitSavedAchievements still unlocks them
					// later.
					Debug.LogError("Nie ma inkrementowalnego achievementu o ID = " + strAchievementID );
				}
			}
		}
	}
	
	//	LEADERBOARDS
	public void RetrieveScoresForPlayerID( string strPlayerID, string strLeaderboardID )
	{
		// The indexer requires strLeaderboardID to be a key of the leaderboard map. The scores
		// arrive in EvRetrieveFriendsScoresDidLoad, which looks for strPlayerID among them.
		if( IsGameCenterReady() )
		{
			m_strRetrieveScorePlayerID = strPlayerID;
			PlayGameServices.loadScoresForLeaderboard( m_vLeaderboadDictionary[ strLeaderboardID ], GPGLeaderboardTimeScope.AllTime, true, true );
		}
	}

	/// <summary>
	/// Switching category saves the current list under the old category and loads the stored list
	/// for the new one before the fresh scores are requested.
	/// </summary>
	public void RetrieveFriendToBeatAndChallenge( string strCategoryFriendToBeat, int nHiScore )
	{		
		if( IsGameCenterReady() && strCategoryFriendToBeat != string.Empty )
		{
			if( m_strFriendsToBeatLeaderboardID != strCategoryFriendToBeat ) 
			{
				// LoadFriendsToBeat appends to the list, so the list must be empty before it runs.
				// An already empty list needs neither saving nor clearing.
				if( m_vFriendsToBeat.Count > 0 )
				{
					SaveFriendsToBeat();
					m_vFriendsToBeat.Clear();
				}
				LoadFriendsToBeat( strCategoryFriendToBeat );
			}


			m_nHiScore = nHiScore;
			m_strRetrieveCategoryFriendToBeat = strCategoryFriendToBeat;


			// The last two arguments are passed as true here. RetrieveFriendToBeat passes false
			// for the last one.
			PlayGameServices.loadScoresForLeaderboard( m_vLeaderboadDictionary[ strCategoryFriendToBeat ], GPGLeaderboardTimeScope.AllTime, true, true );
		}
	}
	
	public void RetrieveFriendToBeatForPlayerID( string strCategoryFriendToBeat, int nHiScore, string strPlayerID )
	{
		if( IsGameCenterReady() )
		{
			// Set only when ready, because otherwise the call below sends no request and nothing
			// would clear the field.
			m_strRetrieveScorePlayerID = strPlayerID;
		}
		RetrieveFriendToBeatAndChallenge( strCategoryFriendToBeat, nHiScore );
	}

	public void RetrieveFriends( bool bLoadPhoto )
	{
		// Only logs an error.
		IDebug.error("RetrieveFriends - nie zostala zaimplementowana");
	}

	/// <summary>
	/// The list is sorted from highest to lowest, so scanning from the end finds the lowest score
	/// still at or above nScore. Example: values 900, 500, 300 with nScore 400 return the 500
	/// entry, or the 900 entry if the 500 entry is the local player. The method returns null when
	/// no one reaches nScore.
	/// </summary>
	public GCFriend GetFriendToBeat( int nScore )
	{
		for( int nIndex = m_vFriendsToBeat.Count - 1; nIndex >= 0; -- nIndex )
		{
			if( m_vFriendsToBeat[ nIndex ]._Value >= nScore )
			{
				if( nIndex == 0 || m_vFriendsToBeat[ nIndex ]._Id != GetPlayerIdentifier() )
				{
					return m_vFriendsToBeat[ nIndex ];
				}
				else
				{
					return m_vFriendsToBeat[ nIndex - 1 ];
				}
			}
		}
		
		return null;
	}
	
	public GCFriend GetFriendToBeat( string strPlayerID )
	{
		// Linear search by player ID that returns the first match or null.
		for( int nIndex = 0; nIndex < m_vFriendsToBeat.Count; ++ nIndex )
		{
			if( m_vFriendsToBeat[ nIndex ]._Id == strPlayerID )
			{
				return m_vFriendsToBeat[ nIndex ];
			}
		}
		
		return null;
	}


	//============================================ SAVE & LOAD ===========================================
	void SaveCashedLeaderboards()
	{
		// Entries are written as indexed id/value pairs from 0 to count minus 1, in the
		// dictionary's enumeration order.
		int nNumCashedLeaderboards = m_vCashedLeaderboards.Count;
		// The count is written even for an empty cache, so scores confirmed since an earlier
		// pause are not reloaded and sent again at the next start.
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "NumCashedLeaderboard", nNumCashedLeaderboards );
		if( nNumCashedLeaderboards > 0 )
		{
			int nItterator = 0;
			var vCashedLeaderboardEnum = m_vCashedLeaderboards.GetEnumerator();
			while( vCashedLeaderboardEnum.MoveNext() )
			{
				TemplateValsanix.PlayerPrefsWrapper.SetStringSecure( "Leaderboard_id" + nItterator, vCashedLeaderboardEnum.Current.Key );
				// The long score is stored as an int, so only values within int range round-trip.
				TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "Leaderboard_val" + nItterator, (int)vCashedLeaderboardEnum.Current.Value );
				
				++nItterator;
			}
		}
	}
	
	void LoadSavedLeaderboards()
	{
		// Entries are merged through CacheScore, so a saved score only replaces a cached one that
		// is lower.
		int nNumCashedLeaderboard = TemplateValsanix.PlayerPrefsWrapper.GetIntSecure( "NumCashedLeaderboard", 0 ); 
		string strLeaderboardID = string.Empty;
		
		for( int nIndex = 0; nIndex < nNumCashedLeaderboard; ++nIndex )
		{
			strLeaderboardID = TemplateValsanix.PlayerPrefsWrapper.GetStringSecure( "Leaderboard_id" + nIndex, string.Empty );
			if( strLeaderboardID != string.Empty )
			{
				CacheScore( TemplateValsanix.PlayerPrefsWrapper.GetIntSecure( "Leaderboard_val" + nIndex, 0 ), strLeaderboardID );
			}
		}
		
		// The count is reset after reading, so the same entries are not loaded twice. The cache
		// then lives in memory until the next pause saves it.
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "NumCashedLeaderboard", 0 );
	}
	
	void SaveFriendsToBeat()
	{
		// Uses the non-secure setters, with a separate count key for each category.
		TemplateValsanix.PlayerPrefsWrapper.SetInt( "NumFriednsToBeat_" + m_strFriendsToBeatLeaderboardID, m_vFriendsToBeat.Count );
		for( int nIndex = 0; nIndex < m_vFriendsToBeat.Count; ++ nIndex )
		{
			m_vFriendsToBeat[ nIndex ].Save( nIndex, m_strFriendsToBeatLeaderboardID );
		}
	}
	
	void LoadFriendsToBeat( string strCategory )
	{ 
		// The category is set before reading, because both the count key and GCFriend.Load use it.
		m_strFriendsToBeatLeaderboardID = strCategory;
		int nNumFriendsToBeat = TemplateValsanix.PlayerPrefsWrapper.GetInt( "NumFriednsToBeat_" + m_strFriendsToBeatLeaderboardID, 0 );
		GCFriend coFriend = null;
		
		for( int nIndex = 0; nIndex < nNumFriendsToBeat; ++ nIndex )
		{
			coFriend = new GCFriend();
			coFriend.Load( nIndex, m_strFriendsToBeatLeaderboardID );
			m_vFriendsToBeat.Add( coFriend );
		}
	}

	void RetrieveFriendToBeat()
	{
		if( m_strRetrieveCategoryFriendToBeat != string.Empty )
		{
			// Requests scores again for the pending category. It does nothing when no
			// friends-to-beat request is pending.
			PlayGameServices.loadScoresForLeaderboard( m_vLeaderboadDictionary[ m_strRetrieveCategoryFriendToBeat ], GPGLeaderboardTimeScope.AllTime, true, false );
		}

	}
	
	void LoadPlayerData( string[] tPlayersID, bool bLoadPhotos )
	{
	}
	
	//================================================== ACHIEVEMENTS HELPERS ===================================================
	void CacheAchievements( string strAchievementName, float fPercent )
	{
		// The value is overwritten rather than maximised. For example, caching 8 and then 5 leaves
		// 5.
		if( m_vCashedAchievements.ContainsKey( strAchievementName ) )
		{
			m_vCashedAchievements[ strAchievementName ] = fPercent;
		}
		else
		{
			m_vCashedAchievements.Add( strAchievementName, fPercent );
		}
	}
	
	/// <summary>
	/// Writes two sections: pending progress under the Cashed keys, and completed achievements
	/// under the Complete keys.
	/// </summary>
	void SaveCashedAchievements()
	{
		int nNumCacheAchievements = m_vCashedAchievements.Count;
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "NumCashedAchievements", nNumCacheAchievements );
		if( nNumCacheAchievements > 0 )
		{
			var vEnum = m_vCashedAchievements.GetEnumerator();
			int nItterator = 0;
			while( vEnum.MoveNext() )
			{
				TemplateValsanix.PlayerPrefsWrapper.SetStringSecure( "Achieve_Cashed_id" + nItterator, vEnum.Current.Key );
				TemplateValsanix.PlayerPrefsWrapper.SetFloatSecure( "Achieve_Cashed_val" + nItterator, vEnum.Current.Value );
				
				++nItterator;
			}
		}
		
		int nNumCompleteAchievements = 0;
		var vSavedEnum = m_vAchievements.GetEnumerator();
		while( vSavedEnum.MoveNext() )
		{
			// Entries with value 0 are skipped, and the completed count is written after the loop,
			// so it matches the number of entries actually saved.
			if( vSavedEnum.Current.Value != 0f )
			{
				TemplateValsanix.PlayerPrefsWrapper.SetStringSecure( "Achieve_Complete_id" + nNumCompleteAchievements, vSavedEnum.Current.Key );
				TemplateValsanix.PlayerPrefsWrapper.SetFloatSecure( "Achieve_Complete_val" + nNumCompleteAchievements, vSavedEnum.Current.Value );
				
				++nNumCompleteAchievements;
			}
		}
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "NumCompletedAchievements", nNumCompleteAchievements );
	}
	
	/// <summary>
	/// Reads both sections back. The pending section refills m_vCashedAchievements through
	/// CacheAchievements, and each count is reset to 0 after reading.
	/// </summary>
	void LoadSavedAchievements()
	{
		int nNumCacheAchievements = TemplateValsanix.PlayerPrefsWrapper.GetIntSecure( "NumCashedAchievements", 0 );
		string strAchievementId = string.Empty;
		
		for( int nIndex = 0; nIndex < nNumCacheAchievements; ++nIndex )
		{
			strAchievementId = TemplateValsanix.PlayerPrefsWrapper.GetStringSecure( "Achieve_Cashed_id" + nIndex, string.Empty );
			if( strAchievementId != string.Empty )
			{
				CacheAchievements( strAchievementId,
				                  TemplateValsanix.PlayerPrefsWrapper.GetFloatSecure( "Achieve_Cashed_val" + nIndex, 0f ) );
			}
		}
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "NumCashedAchievements", 0 );
		
		int nNumCompletedAchievements = TemplateValsanix.PlayerPrefsWrapper.GetIntSecure( "NumCompletedAchievements", 0 );
		for( int nIndex = 0; nIndex < nNumCompletedAchievements; ++nIndex )
		{
			strAchievementId = TemplateValsanix.PlayerPrefsWrapper.GetStringSecure( "Achieve_Complete_id" + nIndex, string.Empty );
			// Completed achievements are restored into m_vAchievements, so they are not awarded
			// again after a restart.
			if( strAchievementId != string.Empty )
			{
				m_vAchievements[ strAchievementId ] = TemplateValsanix.PlayerPrefsWrapper.GetFloatSecure( "Achieve_Complete_val" + nIndex, 0f );
			}
		}
		
		TemplateValsanix.PlayerPrefsWrapper.SetIntSecure( "NumCompletedAchievements", 0 );
	}
	
	/// <summary>
	/// Sends every pending entry without removing it; the success callbacks remove the entries.
	/// One-shot achievements are unlocked only when their cached value is 100 or more.
	/// </summary>
	public void SubmitSavedAchievements()
	{
		if( IsGameCenterReady() )
		{
			var vEnum = m_vCashedAchievements.GetEnumerator();
			while( vEnum.MoveNext() )
			{
				if( m_vAchiementDictionary.ContainsKey( vEnum.Current.Key ) )
				{
					if( vEnum.Current.Value >= 100f )
					{
						PlayGameServices.unlockAchievement( m_vAchiementDictionary[ vEnum.Current.Key ], true );
					}
				}
				else if( m_vIncrementAchiementDictionary.ContainsKey( vEnum.Current.Key ) )
				{
					string strIncAchievementID = string.Empty;
					
					if( m_vIncrementAchiementDictionary.TryGetValue( vEnum.Current.Key, out strIncAchievementID ) )
					{
						GPGAchievementMetadata cIncrementAchiements;
						int nIncrement = 0;

						if( m_vGPGAchievementsDictionary.TryGetValue( strIncAchievementID, out cIncrementAchiements ) )
						{
							// Uses the same step difference as AwardAchievement. Without refreshed
							// metadata the increment stays 0 and nothing is sent.
							nIncrement = Mathf.FloorToInt( vEnum.Current.Value - cIncrementAchiements.completedSteps );
						}
						
						if( nIncrement > 0 )
						{
							PlayGameServices.incrementAchievement( strIncAchievementID, nIncrement );
							cIncrementAchiements.completedSteps += nIncrement;
						}
					}
				}
			}
		}
	}
	
	//------------------------------------ SCORE ------------------------------------
	void CacheScore( long lScore, string strLeaderboardName )
	{
		// Keeps the highest score for each name. For example, a cached 1200 followed by 900 stays
		// 1200.
		if( !m_vCashedLeaderboards.ContainsKey( strLeaderboardName ) )
		{
			m_vCashedLeaderboards.Add( strLeaderboardName, lScore );
		}
		else
		{
			if( m_vCashedLeaderboards[ strLeaderboardName ] < lScore )
			{
				m_vCashedLeaderboards[ strLeaderboardName ] = lScore;
			}
		}
	}
	
	/// <summary>
	/// Entries stay cached until EvReportScoreFinished confirms them, so an entry may be sent
	/// several times.
	/// </summary>
	public void SubmitSavedScore()
	{		
		if( IsGameCenterReady() )
		{
			var vEnum = m_vCashedLeaderboards.GetEnumerator();
			while( vEnum.MoveNext() )
			{
				if( m_vLeaderboadDictionary.ContainsKey( vEnum.Current.Key ) )
				{
					PlayGameServices.submitScore( m_vLeaderboadDictionary[ vEnum.Current.Key ], vEnum.Current.Value );
				}
			}
		}
	}
	
	private void RefreshGPGAchievements()
	{
		// Replaces the list with the service's current metadata. The dictionary is updated in
		// place, so IDs missing from the new list keep their earlier metadata.
		m_vGPGAchievements = PlayGameServices.getAllAchievementMetadata();
		if( m_vGPGAchievements != null )
		{
			for( int nIndex = 0; nIndex < m_vGPGAchievements.Count; ++nIndex )
			{
				GPGAchievementMetadata cAchiement = m_vGPGAchievements[ nIndex ];
				
				// Null entries are skipped, so they never become dictionary keys.
				if( cAchiement == null)
				{
					continue;
				}
				
				string strID = cAchiement.achievementId;
				
				if( m_vGPGAchievementsDictionary.ContainsKey( strID ) )
				{
					m_vGPGAchievementsDictionary[ strID ] = cAchiement;
				}
				else
				{
					m_vGPGAchievementsDictionary.Add( strID, cAchiement );
				}
			}
		}
	}

	// Register for when a player is signed (that is, authenticated) with Google Play Services succeeds or
	// fails. (We cannot use PlayGameServices unless the player is signed in.) Note that a player can be
	// signed in automatically when your app is started if it was authenticated previously.
	private void EvPlayerAuthenticated( string playerId )
	{
		// The flag is set before the login callback runs, so IsGameCenterReady can pass inside the
		// callback when the service also reports the player as signed in.
		m_bPlayerAuthentificated = true;
		m_PlayerInfo = PlayGameServices.getLocalPlayerInfo();

		if( IDToolkit.singleton != null && m_PlayerInfo != null )
		{
			IDToolkit.singleton.loadAvatar(m_PlayerInfo.avatarUrl);
		}
		// Metadata is loaded here so that increment calculations have a baseline right after
		// sign-in.
		RefreshGPGAchievements();
		if( m_LoginCallback != null )
		{
			m_LoginCallback();
		}
		// The callback runs at most once for each successful authentication.
		m_LoginCallback = null;
	}

	private void EvAuthenticationFailed( string error )
	{
		// Dropping the callback stops a later, unrelated sign-in from reopening a screen.
		m_bPlayerAuthentificated = false;
		m_LoginCallback = null;
	}
	
	private void EvReportScoreFinished( string strCathegory )
	{
		print( "Report Score Finished -> " + strCathegory );
		// The inverted-map indexer requires strCathegory to be a known service leaderboard ID. The
		// whole cache entry for that leaderboard is then removed.
		if( m_vCashedLeaderboards.ContainsKey( m_vInvertLeaderboadDictionary[ strCathegory ] ) )
		{
			m_vCashedLeaderboards.Remove( m_vInvertLeaderboadDictionary[ strCathegory ] );
		}
	}
	
	/// <summary>
	/// Behaves the same as the single-argument handler; vExtraData is ignored.
	/// </summary>
	private void EvReportScoreFinished( string strCathegory, Dictionary< string, object > vExtraData )
	{
		print( "Report Score Finished -> " + strCathegory );
		if( m_vCashedLeaderboards.ContainsKey( m_vInvertLeaderboadDictionary[ strCathegory ] ) )
		{
			m_vCashedLeaderboards.Remove( m_vInvertLeaderboadDictionary[ strCathegory ] );
		}
	}

	private void EvReportScoreFailed( string strError )
	{
		print( "Report Score Failed -> " + strError );
	}

	private void EvReportScoreFailed( string strLeaderboardID, string strError )
	{
		print( "Report Score Failed -> " + strError + " to " + strLeaderboardID );
	}

	/// <summary>
	/// Only logs. The pending category and player ID are not cleared, so they stay until the next
	/// non-empty score load.
	/// </summary>
	private void EvLoadScoresForLeaderboardFailed( string strLeaderboardID, string strError )
	{
		print( "Report Score Failed -> " + strError + " to " + strLeaderboardID );
	}
	
	private void EvProfilePhotoLoaded( string path )
	{
		// The player ID is the file name with a colon inserted after every "G". For example,
		// "G123.png" gives "G:123".
		string strPlayerID = System.IO.Path.GetFileNameWithoutExtension(path).Replace("G","G:");
		
		if(m_vFriends.ContainsKey(strPlayerID))
		{
			m_vFriends[strPlayerID]._AvatarPath = path;
		}
		else
		{
			// New entries have only an avatar path, with an empty ID and alias.
			m_vFriends.Add(strPlayerID, new GCFriend(string.Empty, string.Empty, path));
		}
		
		if( EventProfilePhotoLoaded != null )
		{
			EventProfilePhotoLoaded( strPlayerID );
		}
	}

	private void EvProfilePhotoFailed( string error )
	{
		IDebug.log("<GC> EvProfilePhotoFailed: " + error );
	}
	private void EvLoadPlayerDataFailed( string data )
	{
	}


	/// <summary>
	/// Only the pending cache is touched. The completed set in m_vAchievements is left as it is.
	/// </summary>
	private void EvAwardAchievementSucceeded( string strAchievementID, bool bNewlyUnlocked )
	{
		string strTCName = string.Empty;
		if( m_vInvertAchiementDictionary.TryGetValue( strAchievementID, out strTCName ) )
		{
			if( strTCName != string.Empty )
			{
				if( m_vCashedAchievements.ContainsKey( strTCName ) )
				{
					m_vCashedAchievements.Remove( strTCName );
				}
			}
		}
	}
	
	/// <summary>
	/// Same lookup and removal as the overload above, without the newly-unlocked flag.
	/// </summary>
	private void EvAwardAchievementSucceeded(  string strAchievementID )
	{
		string strTCName = string.Empty;
		if( m_vInvertAchiementDictionary.TryGetValue( strAchievementID, out strTCName ) )
		{
			if( strTCName != string.Empty )
			{
				if( m_vCashedAchievements.ContainsKey( strTCName ) )
				{
					m_vCashedAchievements.Remove( strTCName );
				}
			}
		}
	}
	
	/// <summary>
	/// Any increment success removes the whole pending entry, even if the achievement has not
	/// reached its target.
	/// </summary>
	private void EvAwardIncrementAchievementSucceeded(  string strAchievementID, bool bNewlyUnlocked )
	{
		string strTCName = string.Empty;
		if( m_vInvertIncrementAchiementDictionary.TryGetValue( strAchievementID, out strTCName ) )
		{
			if( strTCName != string.Empty )
			{
				if( m_vCashedAchievements.ContainsKey( strTCName ) )
				{
					m_vCashedAchievements.Remove( strTCName );
				}
			}
		}
	}
	//==========================================================================================================
	//------------------------------------------------- HELPERS --------------------------------------------------
	void AddFriendToBeat( GPGScore score, string strLeaderboard )
	{
		// An existing entry for the same player is refreshed in place. An avatar load is requested
		// for new players and whenever the URL differs from the stored avatar path.
		GCFriend cFriendToBeat = null;
		string strPrevAvatarPath = null;
		
		for( int nFTBIndex = 0; nFTBIndex < m_vFriendsToBeat.Count; ++ nFTBIndex )
		{
			if( m_vFriendsToBeat[ nFTBIndex ]._Id == score.playerId )
			{
				cFriendToBeat = m_vFriendsToBeat[ nFTBIndex ];
				strPrevAvatarPath = cFriendToBeat._AvatarPath;
				// Init overwrites _AvatarPath, which is why the previous path is captured first.
				m_vFriendsToBeat[ nFTBIndex ].Init( score, strLeaderboard );
				break;
			}
		}
		
		if( cFriendToBeat == null )
		{
			m_vFriendsToBeat.Add( new GCFriend( score, strLeaderboard ) );
			IDToolkit.singleton.loadAvatar( score.avatarUrl );

		}
		else if( strPrevAvatarPath != score.avatarUrl )
		{
			IDToolkit.singleton.loadAvatar( score.avatarUrl );
		}
	}
	
	/// <summary>
	/// Sorts by value from highest to lowest. List.Sort is not stable, so players with equal values
	/// may change order.
	/// </summary>
	private int SortFriends( GCFriend cFr1, GCFriend cFr2 )
	{
		if( cFr1._Value < cFr2._Value )
		{
			return 1;
		}
		else if( cFr1._Value > cFr2._Value )
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// One handler serves three kinds of request: friends to beat, plain score lists and a single
	/// player's score. An empty list fires no event and leaves every pending field set.
	/// </summary>
	protected void EvRetrieveFriendsScoresDidLoad( List< GPGScore > list )
	{
		if( list.Count > 0 )
		{
			if( m_strRetrieveCategoryFriendToBeat != string.Empty )
			{
				// Scores are added from the end of the list, and the sort below sets the final
				// order.
				for( int nIndex = list.Count - 1; nIndex >= 0; --nIndex )
				{
					AddFriendToBeat( list[ nIndex ], m_strRetrieveCategoryFriendToBeat );
				}
				m_vFriendsToBeat.Sort( SortFriends );

				if( EventRetrieveFriendsToBeatFinished != null )
				{
					EventRetrieveFriendsToBeatFinished( m_strRetrieveCategoryFriendToBeat, m_vFriendsToBeat );
				}
			}

			if( EventRetrieveFriendsScoresFinished != null )
			{
				List< GCFriend > vFriendsList = new List<GCFriend>();

				foreach( GPGScore coScore in list )
				{
					// These objects are separate from m_vFriendsToBeat. Their category is the
					// pending friends-to-beat category, or empty when none is pending.
					vFriendsList.Add( new GCFriend( coScore, m_strRetrieveCategoryFriendToBeat ) );
				}
				EventRetrieveFriendsScoresFinished( vFriendsList );
			}

			if( m_strRetrieveScorePlayerID != string.Empty
			    && EventRetrieveScoreForPlayerIDFinished != null )
			{
				for( int i = 0; i < list.Count; i++ )
				{
					// Only the first match is reported, and the player ID is then cleared.
					if( list[i].playerId == m_strRetrieveScorePlayerID )
					{
						EventRetrieveScoreForPlayerIDFinished( new GCFriend( list[i], m_strRetrieveCategoryFriendToBeat ) );
						m_strRetrieveScorePlayerID = string.Empty;
						break;
					}
				}

			}
			// The category is cleared only after the scores and player-ID events, so their
			// GCFriend objects carry the leaderboard of a pending friends-to-beat request.
			m_strRetrieveCategoryFriendToBeat = string.Empty;
		}
	}

	/// <summary>
	/// Calls are removed at compile time unless ENABLE_LOGS is defined; the DEBUG_MODE define above
	/// does not enable them.
	/// </summary>
	[System.Diagnostics.Conditional( "ENABLE_LOGS" )]
	private static void Log( string message )
	{
		Debug.Log( message );
	}

	private static string AvatarUrlToPath( string url )
	{
		string avatarPath = string.Empty;
		if( url != null && url.Contains( "content" ) )
		{
			avatarPath = url.Replace("content://com.google.android.gms.games/","");
			avatarPath = IDToolkit.singleton.getFilesDir() + "/" + avatarPath.Replace("/","_") + ".png";
		}
		return avatarPath;
	}
	//----------------------------------------------------------------------------------------------------
	public class GCFriend
	{
		/// <summary>
		/// Player entry built from a leaderboard score, from saved prefs or from a loaded photo.
		/// </summary>
		public string		_Id;
		public string		_Alias;
		public string		_AvatarPath;
		public string		_Category;
		/// <summary>
		/// Stored as an int by Save, so only values within int range round-trip.
		/// </summary>
		public long			_Value;
		public int			_Rank;

		public GCFriend()
		{
		}
		
		/// <summary>
		/// Used for photo-only entries, with the category and rank left at their defaults.
		/// </summary>
		public GCFriend( string strID, string strAlias, string strAvatarPath )
		{
			_Id = strID;
			_Alias = strAlias;
			_AvatarPath = strAvatarPath;
			_Value = 0;
		}

		public GCFriend( GPGScore coScore, string strLeaderboardID )
		{
			Init( coScore, strLeaderboardID );
		}

		/// <summary>
		/// Overwrites every field, which lets AddFriendToBeat refresh an existing entry without
		/// replacing the object. The score value is converted to long and the rank is cast to int.
		/// </summary>
		public void Init( GPGScore coScore, string strLeaderboardID )
		{
			_AvatarPath = coScore.avatarUrl;
			_Id = coScore.playerId;
			_Alias = coScore.displayName;
			_Value = Convert.ToInt64( coScore.value );
			_Category = strLeaderboardID;
			_Rank = (int)coScore.rank;
		}
		
		public void Save( int nIndex, string strCategory )
		{
			// Only the ID is keyed by index. Example: category "CK2_ClassicMode" at index 0 gives
			// "FTBID_CK2_ClassicMode0". All other fields are keyed by category and ID, and only
			// the alias uses the secure setter.
			TemplateValsanix.PlayerPrefsWrapper.SetString(				"FTBID_" + strCategory + nIndex, _Id );
			TemplateValsanix.PlayerPrefsWrapper.SetStringSecure(		"FTB_" + strCategory + _Id + "_Alias", _Alias );
			TemplateValsanix.PlayerPrefsWrapper.SetString(				"FTB_" + strCategory + _Id + "_AvatarPath", _AvatarPath );
			TemplateValsanix.PlayerPrefsWrapper.SetString(				"FTB_" + strCategory + _Id + "_Category", _Category );
			TemplateValsanix.PlayerPrefsWrapper.SetInt(				"FTB_" + strCategory + _Id + "_Value", (int)_Value );
			TemplateValsanix.PlayerPrefsWrapper.SetInt(				"FTB_" + strCategory + _Id + "_Rank", _Rank );
		}
		
		public void Load( int nIndex, string strCategory )
		{
			// The ID must be read first, because every other key is built from it. A missing ID
			// leaves the other lookups keyed with an empty ID.
			_Id = TemplateValsanix.PlayerPrefsWrapper.GetString(			"FTBID_" + strCategory + nIndex, string.Empty );
			_Alias = TemplateValsanix.PlayerPrefsWrapper.GetStringSecure(	"FTB_" + strCategory + _Id + "_Alias", string.Empty );
			_AvatarPath = TemplateValsanix.PlayerPrefsWrapper.GetString(	"FTB_" + strCategory + _Id + "_AvatarPath", string.Empty );
			_Category = TemplateValsanix.PlayerPrefsWrapper.GetString(		"FTB_" + strCategory + _Id + "_Category", string.Empty );
			_Value = TemplateValsanix.PlayerPrefsWrapper.GetInt(			"FTB_" + strCategory + _Id + "_Value", 0 );
			_Rank = TemplateValsanix.PlayerPrefsWrapper.GetInt(			"FTB_" + strCategory + _Id + "_Rank", 0 );
		}
	}
}
