using UnityEngine;

/// <summary>
/// Completing the word slows time to _TimeScale for _Duration real seconds (not counted while the
/// game is paused), with every can worth points; then the previous time scale comes back.
/// </summary>
public class SlowMotion : MonoBehaviour
{
	public float _Duration = 5;
	public float _TimeScale = 0.5f;
	public int _PointsPerCan = 1;

	public static event System.Action<int> EventSlowMotionEnabled;
	public static event System.Action EventSlowMotionDisabled;

	private float m_fTimeLeft;
	private float m_fPrevTimeScale = 1;

	private void Awake()
	{
		CanHitManager.EventStringCompleted += EvStringCompleted;
		enabled = false;
	}

	private void OnDestroy()
	{
		CanHitManager.EventStringCompleted -= EvStringCompleted;
	}

	private void EvStringCompleted(int nMultiplier)
	{
		if (enabled)
			return;
		m_fPrevTimeScale = Time.timeScale;
		Time.timeScale = _TimeScale;
		m_fTimeLeft = _Duration;
		enabled = true;
		if (EventSlowMotionEnabled != null)
			EventSlowMotionEnabled(_PointsPerCan);
	}

	private void Update()
	{
		if (Time.timeScale <= 0)
			return;
		m_fTimeLeft -= GameInput.DeltaTimeNoScale;
		if (m_fTimeLeft <= 0)
		{
			enabled = false;
			Time.timeScale = m_fPrevTimeScale;
			if (EventSlowMotionDisabled != null)
				EventSlowMotionDisabled();
		}
	}
}
