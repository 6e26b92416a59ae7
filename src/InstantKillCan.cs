using UnityEngine;

/// <summary>
/// The hazard can: slides along a shelf like a letter can; the first can a ball hits being this one
/// ends the round. Slow motion drops it off the shelf.
/// </summary>
public class InstantKillCan : ShelfCan
{
	public static event System.Action<InstantKillCan, Ball> EventHitByBall;
	public static event System.Action<InstantKillCan> EventLeftScreen;

	public int ShelfIndex { get; private set; }
	/// <summary>
	/// True while it slides on a shelf.
	/// </summary>
	public bool Visible { get { return m_bOnShelf; } }

	public void StartMoving(Vector3 vLeft, Vector3 vRight, float fVelocity, int nShelfIndex, string sText, int nPoints)
	{
		StartSliding(vLeft, vRight, fVelocity);
		ShelfIndex = nShelfIndex;
	}

	public void EvSlowMotionEnabled()
	{
		if (m_bOnShelf)
			Fall(Vector3.down);
	}

	protected override void OnHitByBall(Ball coBall)
	{
		if (EventHitByBall != null)
			EventHitByBall(this, coBall);
	}

	protected override void OnGone()
	{
		if (EventLeftScreen != null)
			EventLeftScreen(this);
	}
}
