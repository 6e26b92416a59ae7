/*
 * Runs a timed round in which cans move along shelves, each showing one character of _StringToHit,
 * and the player must hit them in string order. Shelves ask for cans through Shelf.EventSpawnCan,
 * and the manager takes a CharCan from a pool of inactive cans, chooses its character, and keeps
 * it in the active list until it leaves the screen or the round restarts. Hits reported by the
 * cans update the current letter, the multiplier, the points and the extra time, and static events
 * broadcast each change. Update counts real time only while timeScale is at least 2 and slow
 * motion is off, and from that clock it ends the round and schedules the time can and the
 * instant-kill can. Awake subscribes everything and disables the component, and the first round
 * starts only when the advert dialog finishes hiding.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CanHitManager : MonoBehaviour
{
	[Serializable]
	public class iOSDeviceData
	{
		public iPhoneGeneration _IphoneModel;
		public GameObject _CanPrefab;
		public float _FixedDeltaFactor = 1.0f;
	}
	public GameObject _DefaultCanPrefab;
	public iOSDeviceData[] _iOSDeviceData;
	/// <summary>
	/// Characters to hit in order, indexed by m_nCurrentLetter; Awake asserts it is not empty.
	/// </summary>
	public string _StringToHit;
	public float _MinCanDistOnShelf = 0.5f;
	public int _PlayTime = 60;
	public int _MaxNumMissed = 5;
	public float _VelPercentMulti = 0.5f;
	public GameObject _Chars;
	public TimeCan _TimeCan;
	public Vector2 _MinMaxTimeSpawnTimeCan;
	public InstantKillCan _InstantKillCan;
	public Vector2 _MinMaxTimeSpawnInstantKill;
	/// <summary>
	/// Factor applied to the shelf velocity for the instant-kill can.
	/// </summary>
	public float _InstantKillCanExtraSpeed = 1.75f;
	public Shelf[] _AllShelfs;
	public static event System.Action<int> EventStartGame;
	public static event System.Action EventGameOver;
	public static event System.Action<int> EventStringCompleted;
	public static event System.Action<int, int> EventHitWrongCan;
	/// <summary>
	/// Arguments are the can, total points, multiplier and the index of the letter just hit.
	/// </summary>
	public static event System.Action<CharCan, int, int, int> EventHitCorrectCan;
	public static event System.Action<CharCan, int, int, int> EventHitCanInSlowMotion;
	public static event System.Action<int> EventNewHiScore;
	public static event System.Action EventLastCharLeft;
	public static event System.Action<bool> EventPauseEnabled;

	private bool m_bSlowMotionEnabled;
	private bool m_bSpawnInstantKill;
	private bool m_bIsGameOver;
	private int m_nExtraTime;
	private int m_nLocalHiScore;
	private int m_nPoints;
	private int m_nMultiplier = 1;
	private int m_nCurrentLetter;
	private int m_nSpawnedCans;
	/// <summary>
	/// Window of three string indexes used for filler cans; SetCharRandomIndex rebuilds it and
	/// m_nCurrRandomIndex cycles through it.
	/// </summary>
	private int[] m_nIndexRandom = { 0, 1, 2 };
	private int m_nCurrRandomIndex;
	/// <summary>
	/// Bonus points per can while slow motion runs, supplied by SlowMotion.
	/// </summary>
	private int m_nSlowMontionHitPoint = 1;
	private float m_fTimeToSpawnTimeCan = 10;
	private float m_fTimeToSpawnInstantKill = 10;
	private float m_fTimeStartGame;
	private float m_fTimePassed;
	private float m_fTimeLastFrame;
	/// <summary>
	/// fixedDeltaTime captured in Awake and restored by EvQuitGame.
	/// </summary>
	private float m_fInitPhysicUpdate = 1;
	private List<CharCan> m_vNotActiveCans = new List<CharCan>();
	private List<CharCan> m_vActiveCans = new List<CharCan>();

	private void Awake()
	{
		m_fInitPhysicUpdate = Time.fixedDeltaTime;

		IDebug.assert(_StringToHit.Length > 0);
		// Update counts round time only while timeScale is at least 2, so any lower value stops
		// the clock.
		Time.timeScale = 2;
		m_nLocalHiScore = PlayerPrefs.GetInt("CK3HiScore", 0);
		// Pre-fills the pool with three cans per shelf; ActivateCanOnShelf adds more if the pool
		// runs dry.
		for (int i = 0; i < _AllShelfs.Length * 3; ++i)
			m_vNotActiveCans.Add((Instantiate(_DefaultCanPrefab) as GameObject).GetComponent<CharCan>());
		for (int i = 0; i < _AllShelfs.Length; ++i)
			_AllShelfs[i].Init(i);
		m_fTimeToSpawnTimeCan = UnityEngine.Random.Range(_MinMaxTimeSpawnTimeCan.x, _MinMaxTimeSpawnTimeCan.y);
		m_fTimeToSpawnInstantKill = UnityEngine.Random.Range(_MinMaxTimeSpawnInstantKill.x, _MinMaxTimeSpawnInstantKill.y);

		CharCan.EventHitByBall += EvCanHitByBall;
		CharCan.EventLeftScreen += EvCanLeftScreen;
		InstantKillCan.EventHitByBall += EvCanInstantKillHitByBall;
		InstantKillCan.EventLeftScreen += EvCanInstantKillLeftScreen;
		Shelf.EventSpawnCan += EvActivateCan;
		DialogStagePanel.EventYesRestartPressed += EvRestartStage;
		DialogStagePanel.EventYesBackToMainMenuPressed += EvQuitGame;
		DialogGameOver.EventBtnContinuePressed += EvRestartStage;
		DialogGameAdvertise.EventEndHiding += EvDialogGameAdvertiseEndHiding;
		SlowMotion.EventSlowMotionEnabled += EvSlowMotionEnabled;
		SlowMotion.EventSlowMotionDisabled += EvSlowMontionDisabled;
		TimeCan.EventHitByBall += EvHitTimeCanByBall;
		TimeCan.EventCanDeactivated += EvTimeCanDisabled;
		DialogPause.EvBtnPausePressed += EvBtnPausePressed;

		// Kept disabled so Update does not count time before EvStartGame.
		enabled = false;
	}


	/// <summary>
	/// Removes every subscription made in Awake; the events are static and would otherwise keep
	/// calling handlers on this destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		CharCan.EventHitByBall -= EvCanHitByBall;
		CharCan.EventLeftScreen -= EvCanLeftScreen;
		InstantKillCan.EventHitByBall -= EvCanInstantKillHitByBall;
		InstantKillCan.EventLeftScreen -= EvCanInstantKillLeftScreen;
		Shelf.EventSpawnCan -= EvActivateCan;
		DialogStagePanel.EventYesRestartPressed -= EvRestartStage;
		DialogStagePanel.EventYesBackToMainMenuPressed -= EvQuitGame;
		DialogGameOver.EventBtnContinuePressed -= EvRestartStage;
		DialogGameAdvertise.EventEndHiding -= EvDialogGameAdvertiseEndHiding;
		SlowMotion.EventSlowMotionEnabled -= EvSlowMotionEnabled;
		SlowMotion.EventSlowMotionDisabled -= EvSlowMontionDisabled;
		TimeCan.EventHitByBall -= EvHitTimeCanByBall;
		TimeCan.EventCanDeactivated -= EvTimeCanDisabled;
		DialogPause.EvBtnPausePressed -= EvBtnPausePressed;
	}
	void Update()
	{
		// Check Time Game Over
		if (Time.timeScale >= 2 && !m_bSlowMotionEnabled)
		{
			// Frame length comes from realtimeSinceStartup, so it ignores timeScale. Because
			// m_fTimeLastFrame is refreshed every frame, even when nothing is counted, a stretch
			// spent paused or in slow motion is never added later.
			float fTimeCurrFrame = Time.realtimeSinceStartup - m_fTimeLastFrame;
			m_fTimePassed += fTimeCurrFrame;

			// For example, with _PlayTime 60 and 3 extra seconds, the round ends at 63 seconds.
			if (m_fTimePassed >= (_PlayTime + m_nExtraTime))
				EvGameOver();

			// The time-can countdown stays at or below zero after it fires until EvTimeCanDisabled
			// rerolls it. The instant-kill countdown rerolls at once and leaves a flag for the
			// next shelf spawn.
			if (m_fTimeToSpawnTimeCan > 0)
			{
				m_fTimeToSpawnTimeCan -= fTimeCurrFrame;
				if (m_fTimeToSpawnTimeCan <= 0 && !_TimeCan.IsActive)
					_TimeCan.Activate();
			}
			if (m_fTimeToSpawnInstantKill > 0)
			{
				m_fTimeToSpawnInstantKill -= fTimeCurrFrame;
				if (m_fTimeToSpawnInstantKill <= 0)
				{
					m_bSpawnInstantKill = true;
					m_fTimeToSpawnInstantKill = UnityEngine.Random.Range(_MinMaxTimeSpawnInstantKill.x, _MinMaxTimeSpawnInstantKill.y);
				}
			}
		}
		m_fTimeLastFrame = Time.realtimeSinceStartup;
	}

	void OnApplicationPause(bool bPause)
	{
		// Resetting the frame time keeps time spent in the background out of the round clock. On
		// resume during a live round, the pause dialog is shown.
		m_fTimeLastFrame = Time.realtimeSinceStartup;
		if (!bPause && !m_bIsGameOver && Time.timeScale > 0)
		{
			TSingleton<DialogManager>.singleton.ShowDialog("DialogPause");
			if (EventPauseEnabled != null)
				EventPauseEnabled(true);
		}
	}

	private void EvBtnPausePressed()
	{
		if (EventPauseEnabled != null)
			EventPauseEnabled(false);
	}

	private void GetActiveShefs()
	{
	}

	/// <summary>
	/// Counts active cans that are not yet hit and carry cChar.
	/// </summary>
	int GetNumChar(char cChar)
	{
		int nNum = 0;
		for (int i = 0; i < m_vActiveCans.Count; ++i)
			if (!m_vActiveCans[i].HitByBall && cChar == m_vActiveCans[i].SavedChar)
				nNum++;
		return nNum;
	}
	/// <summary>
	/// Outside slow motion, a pending instant-kill can takes this spawn. Otherwise, if no unhit can
	/// shows the current letter, that letter is spawned, so the needed letter is always on screen;
	/// if it is already there, a filler can comes from the index window.
	/// </summary>
	private void EvActivateCan(int nShelfIndex, float fVelocity)
	{
		if ((!m_bSpawnInstantKill) || m_bSlowMotionEnabled)
		{
			if (GetNumChar(_StringToHit[m_nCurrentLetter]) == 0)
			{
				ActivateCanOnShelf(fVelocity, nShelfIndex, m_nCurrentLetter);
				// If the forced letter is the one the window points at, the cursor moves on so the
				// next filler does not repeat it.
				if (m_nIndexRandom[m_nCurrRandomIndex] == m_nCurrentLetter)
				{
					m_nCurrRandomIndex++;
					if (m_nCurrRandomIndex >= m_nIndexRandom.Length)
						m_nCurrRandomIndex = 0;
				}
			}
			else
			{
				ActivateCanOnShelf(fVelocity, nShelfIndex);
			}
		}
		else
		{
			ActivateInstantKillOnShelf(fVelocity, nShelfIndex);
		}
	}
	/// <summary>
	/// Spawns the character the window cursor points at, then advances the cursor cyclically. With
	/// the window {2,3,4} and cursor 2, it spawns _StringToHit[4] and wraps the cursor to 0.
	/// </summary>
	private void ActivateCanOnShelf(float fVelocity, int nShelfIndex)
	{
		ActivateCanOnShelf(fVelocity, nShelfIndex, m_nIndexRandom[m_nCurrRandomIndex]);
		m_nCurrRandomIndex++;
		if (m_nCurrRandomIndex >= m_nIndexRandom.Length)
			m_nCurrRandomIndex = 0;
	}
	/// <summary>
	/// Normal cans get 0 points, which EvCanHitByBall uses to recognise them. In slow motion the
	/// can shows a bonus instead: with hit points 2 and multiplier 3 it reads "+4" and is worth 4,
	/// while at multiplier 1 it reads "+0".
	/// </summary>
	private void ActivateCanOnShelf(float fVelocity, int nShelfIndex, int nStringIndex)
	{
		if (m_vNotActiveCans.Count == 0)
			m_vNotActiveCans.Add((Instantiate(_DefaultCanPrefab) as GameObject).GetComponent<CharCan>());
		CharCan coCan;
		if (!m_bSlowMotionEnabled)
		{
			coCan = m_vNotActiveCans[0];
			coCan.StartMoving(_AllShelfs[nShelfIndex].LeftGlobalStartPos, _AllShelfs[nShelfIndex].RightGlobalStartPos, fVelocity, nShelfIndex, _StringToHit.Substring(nStringIndex, 1), 0);
		}
		else
		{
			coCan = m_vNotActiveCans[0];
			coCan.StartMoving(_AllShelfs[nShelfIndex].LeftGlobalStartPos, _AllShelfs[nShelfIndex].RightGlobalStartPos, fVelocity, nShelfIndex, "+" + (m_nSlowMontionHitPoint * (m_nMultiplier - 1)), m_nSlowMontionHitPoint * (m_nMultiplier - 1));
		}
		// Shelf counters go up here, go down in the left-screen handlers, and are zeroed on
		// restart.
		_AllShelfs[nShelfIndex].NumActiveCans++;
		m_vNotActiveCans.RemoveAt(0);
		m_vActiveCans.Add(coCan);
	}
	/// <summary>
	/// The single instant-kill can is not pooled or put in the active list. Clearing the flag
	/// allows one such can per countdown.
	/// </summary>
	private void ActivateInstantKillOnShelf(float fVelocity, int nShelfIndex)
	{
		_InstantKillCan.StartMoving(_AllShelfs[nShelfIndex].LeftGlobalStartPos, _AllShelfs[nShelfIndex].RightGlobalStartPos, fVelocity * _InstantKillCanExtraSpeed, nShelfIndex, string.Empty, 0);
		m_bSpawnInstantKill = false;
		_AllShelfs[nShelfIndex].NumActiveCans++;
	}


	/// <summary>
	/// Fills the window with consecutive indexes from nStartIndex, wrapping at the string end. With
	/// a 5-character string and start 4, it holds {4,0,1}.
	/// </summary>
	private void SetCharRandomIndex(int nStartIndex)
	{
		m_nCurrRandomIndex = 0;
		for (int i = 0; i < m_nIndexRandom.Length; ++i)
		{
			if (nStartIndex >= _StringToHit.Length)
				nStartIndex = 0;
			m_nIndexRandom[i] = nStartIndex;
			nStartIndex++;
		}
	}
	/// <summary>
	/// A normal can counts only when the ball's NumHitCans is 1. In slow motion, or for a can
	/// carrying bonus points, the can's Points are scored once, guarded by HitByBall.
	/// </summary>
	private void EvCanHitByBall(CharCan coCan, Ball coBall)
	{
		if (!m_bSlowMotionEnabled && coCan.Points == 0)
		{
			if (coBall.NumHitCans == 1)
			{
				if (coCan.SavedChar == _StringToHit[m_nCurrentLetter])
					EvHitCorrectCan(coCan);
				else
					EvHitWrongCan();
			}
		}
		else if (!coCan.HitByBall)
		{
			EvHitCanInSlowMotion(coCan);
		}
	}
	/// <summary>
	/// On the ball's first hit, the clock is set to the limit and the round ends. Then every active
	/// can is knocked along alternating forward and backward directions of length 3.
	/// </summary>
	private void EvCanInstantKillHitByBall(InstantKillCan coCan, Ball coBall)
	{
		if (coBall.NumHitCans == 1)
		{
			m_fTimePassed = (_PlayTime + m_nExtraTime);
			EvGameOver();
			Vector3 vDirection = Vector3.forward * 3;
			for (int i = 0; i < m_vActiveCans.Count; ++i)
			{
				m_vActiveCans[i].EvHitInstantKill(vDirection);
				vDirection *= -1;
			}
		}
	}
	/// <summary>
	/// Returns the can to the pool; this relies on ShelfIndex still naming the shelf it was spawned
	/// on.
	/// </summary>
	private void EvCanLeftScreen(CharCan coCan)
	{
		_AllShelfs[coCan.ShelfIndex].NumActiveCans--;
		m_vActiveCans.Remove(coCan);
		m_vNotActiveCans.Add(coCan);
	}
	private void EvCanInstantKillLeftScreen(InstantKillCan coCan)
	{
		_AllShelfs[coCan.ShelfIndex].NumActiveCans--;
	}
	/// <summary>
	/// Points grow with letter position and multiplier, so the third letter (index 2) at multiplier
	/// 2 adds 6. Each correct hit also adds one second. After the last letter, the index wraps to 0
	/// and the multiplier rises. The window is then rebuilt from the new letter.
	/// </summary>
	private void EvHitCorrectCan(CharCan coCan)
	{
		m_nPoints += (m_nCurrentLetter + 1) * m_nMultiplier;
		m_nExtraTime++;
		if (EventHitCorrectCan != null)
			EventHitCorrectCan(coCan, m_nPoints, m_nMultiplier, m_nCurrentLetter);
			
		m_nCurrentLetter++;
		if (m_nCurrentLetter >= _StringToHit.Length)
		{
			m_nCurrentLetter = 0;
			m_nMultiplier++;
			if (EventStringCompleted != null)
				EventStringCompleted(m_nMultiplier);
		}
		else if (m_nCurrentLetter == _StringToHit.Length - 1)
		{
			if (EventLastCharLeft != null)
				EventLastCharLeft();
		}
		SetCharRandomIndex(m_nCurrentLetter);
	}
	private void EvHitCanInSlowMotion(CharCan coCan)
	{
		m_nPoints += coCan.Points;
		if (EventHitCanInSlowMotion != null)
			EventHitCanInSlowMotion(coCan, m_nPoints, m_nMultiplier, coCan.Points);
	}
	/// <summary>
	/// Listeners receive the progress that is about to be lost, before it is reset.
	/// </summary>
	private void EvHitWrongCan()
	{
		if (EventHitWrongCan != null)
			EventHitWrongCan(m_nCurrentLetter, m_nMultiplier);
		m_nCurrentLetter = 0;
		m_nMultiplier = 1;
		SetCharRandomIndex(m_nCurrentLetter);
	}

	/// <summary>
	/// Starts the clock and spawns the string's first character on a random shelf at that shelf's
	/// velocity.
	/// </summary>
	void EvStartGame()
	{
		m_fTimeStartGame = Time.realtimeSinceStartup;
		m_fTimePassed = 0;
		m_fTimeLastFrame = m_fTimeStartGame;
		enabled = true;

		if (EventStartGame != null)
			EventStartGame(_PlayTime);
		int nRand = UnityEngine.Random.Range(0, _AllShelfs.Length);
		ActivateCanOnShelf(_AllShelfs[nRand].Velocity, nRand, 0);
	}

	/// <summary>
	/// A new best is stored in PlayerPrefs and reported through the wrapper singleton.
	/// m_bIsGameOver stops OnApplicationPause from showing the pause dialog.
	/// </summary>
	void EvGameOver()
	{
		if (m_nPoints > m_nLocalHiScore)
		{
			m_nLocalHiScore = m_nPoints;
			PlayerPrefs.SetInt("CK3HiScore", m_nLocalHiScore);
			TSingleton<TGameCenterWrapper>.singleton.ReportScore(m_nLocalHiScore, "CK2_Minigame");
			if (EventNewHiScore != null)
				EventNewHiScore(m_nLocalHiScore);
		}
		enabled = false;
		m_bIsGameOver = true;
		IDebug.log("Game Over");
		if (EventGameOver != null)
			EventGameOver();
	}
	/// <summary>
	/// Returns all active cans to the pool and resets score, timers, flags and shelves, then spawns
	/// the first letter as EvStartGame does, but raises no EventStartGame.
	/// </summary>
	void EvRestartStage()
	{
		for (int i = m_vActiveCans.Count - 1; i >= 0; --i)
			m_vActiveCans[i].SetActive(false);

		_InstantKillCan.SetActive(false);
		_TimeCan.SetActive(false);
		for (int i = 0; i < _AllShelfs.Length; ++i)
		{
			_AllShelfs[i].NumActiveCans = 0;
			_AllShelfs[i].RestartTimer();
		}
		m_vNotActiveCans.AddRange(m_vActiveCans);
		m_vActiveCans.Clear();
		m_nPoints = 0;
		m_nExtraTime = 0;
		m_nCurrentLetter = 0;
		m_nMultiplier = 1;
		m_fTimeStartGame = Time.realtimeSinceStartup;
		m_fTimePassed = 0;
		m_fTimeLastFrame = m_fTimeStartGame;
		m_bSlowMotionEnabled = false;
		m_fTimeToSpawnTimeCan = UnityEngine.Random.Range(_MinMaxTimeSpawnTimeCan.x, _MinMaxTimeSpawnTimeCan.y);
		m_bSpawnInstantKill = false;
		m_fTimeToSpawnInstantKill = UnityEngine.Random.Range(_MinMaxTimeSpawnInstantKill.x, _MinMaxTimeSpawnInstantKill.y);
		m_bIsGameOver = false;

		enabled = true;
		SetCharRandomIndex(m_nCurrentLetter);
		int nRand = UnityEngine.Random.Range(0, _AllShelfs.Length);
		ActivateCanOnShelf(_AllShelfs[nRand].Velocity, nRand, m_nCurrentLetter);
	}

	void EvBtnbackToMainMenuPressed()
	{

	}
	void EvQuitGame()
	{
		Time.fixedDeltaTime = m_fInitPhysicUpdate;
	}

	#region Cheattodo
	/// <summary>
	/// Editor menu action that fills _AllShelfs from child Shelf components.
	/// </summary>
	[ContextMenu("Find Shelfs")]
	public void FindShelfs()
	{
		_AllShelfs = GetComponentsInChildren<Shelf>();
	}
	#endregion

	/// <summary>
	/// Relabels every active can with hit points × (multiplier − 1), for example 5 × (3 − 1) = 10.
	/// The nonzero Points then route those cans' hits to EvHitCanInSlowMotion.
	/// </summary>
	private void EvSlowMotionEnabled(int nPointsHitCan)
	{
		m_nSlowMontionHitPoint = nPointsHitCan;
		m_bSlowMotionEnabled = true;
		int nPoints = m_nSlowMontionHitPoint * (m_nMultiplier - 1);
		for (int i = 0; i < m_vActiveCans.Count; ++i)
			m_vActiveCans[i].SetPointsAndText(nPoints);
		if (_InstantKillCan.Visible)
			_InstantKillCan.EvSlowMotionEnabled();
	}

	private void EvSlowMontionDisabled()
	{
		m_bSlowMotionEnabled = false;
		// Restarts the window cursor for normal spawning.
		m_nCurrRandomIndex = 0;
	}

	private void EvDialogGameAdvertiseEndHiding()
	{
		// Unsubscribes itself, so only the first hide starts a round; later rounds come through
		// EvRestartStage.
		DialogGameAdvertise.EventEndHiding -= EvDialogGameAdvertiseEndHiding;

		EvStartGame();
	}

	private void EvHitTimeCanByBall(TimeCan coTimeCan)
	{
		m_nExtraTime += coTimeCan._ExtraSeconds;
	}

	private void EvTimeCanDisabled(TimeCan coTimeCan)
	{
		// Rerolls the countdown so Update can bring the time can back.
		m_fTimeToSpawnTimeCan = UnityEngine.Random.Range(_MinMaxTimeSpawnTimeCan.x, _MinMaxTimeSpawnTimeCan.y);
	}
}
