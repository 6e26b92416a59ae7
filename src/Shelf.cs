using UnityEngine;

/// <summary>
/// One shelf of the minigame: cans slide from _LeftPoint to _RightPoint at _Velocity. While a round
/// runs it asks CanHitManager for a new can every _MinMaxSpawnTime.x to .y scaled seconds.
/// </summary>
public class Shelf : MonoBehaviour
{
	public float _Velocity = 2;
	public Vector2 _MinMaxSpawnTime = new Vector2(1.5f, 3);
	public Transform _LeftPoint;
	public Transform _RightPoint;

	public static event System.Action<int, float> EventSpawnCan;

	private int m_nIndex;
	private float m_fTimeToSpawn;

	public float Velocity { get { return _Velocity; } }
	public Vector3 LeftGlobalStartPos { get { return _LeftPoint.position; } }
	public Vector3 RightGlobalStartPos { get { return _RightPoint.position; } }
	public int NumActiveCans { get; set; }

	private void Awake()
	{
		CanHitManager.EventStartGame += EvStartGame;
		CanHitManager.EventGameOver += EvGameOver;
		// Spawns nothing until a round starts.
		enabled = false;
	}

	private void OnDestroy()
	{
		CanHitManager.EventStartGame -= EvStartGame;
		CanHitManager.EventGameOver -= EvGameOver;
	}

	public void Init(int nIndex)
	{
		m_nIndex = nIndex;
	}

	public void RestartTimer()
	{
		m_fTimeToSpawn = Random.Range(_MinMaxSpawnTime.x, _MinMaxSpawnTime.y);
		enabled = true;
	}

	private void EvStartGame(int nPlayTime)
	{
		RestartTimer();
	}

	private void EvGameOver()
	{
		enabled = false;
	}

	private void Update()
	{
		// Scaled time: spawns thin out in slow motion and stop while paused.
		m_fTimeToSpawn -= Time.deltaTime;
		if (m_fTimeToSpawn <= 0)
		{
			m_fTimeToSpawn = Random.Range(_MinMaxSpawnTime.x, _MinMaxSpawnTime.y);
			if (EventSpawnCan != null)
				EventSpawnCan(m_nIndex, _Velocity);
		}
	}
}
