using UnityEngine;

/// <summary>
/// The bonus time can: CanHitManager activates it now and then; it slides from _StartPoint to
/// _EndPoint, and a ball hitting it adds _ExtraSeconds to the round. Once hit and fallen, or past
/// its end point, it raises EventCanDeactivated so the next one is timed.
/// </summary>
public class TimeCan : ShelfCan
{
	public int _ExtraSeconds = 5;
	public Transform _StartPoint;
	public Transform _EndPoint;
	public float _Velocity = 2;

	public static event System.Action<TimeCan> EventHitByBall;
	public static event System.Action<TimeCan> EventCanDeactivated;

	public bool IsActive { get { return m_bOnShelf || m_bFalling; } }

	public void Activate()
	{
		StartSliding(_StartPoint.position, _EndPoint.position, _Velocity);
	}

	protected override void OnHitByBall(Ball coBall)
	{
		if (EventHitByBall != null)
			EventHitByBall(this);
	}

	protected override void OnGone()
	{
		if (EventCanDeactivated != null)
			EventCanDeactivated(this);
	}
}
