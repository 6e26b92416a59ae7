using UnityEngine;

/// <summary>
/// A pooled letter can of the minigame: slides along a shelf from left to right showing one letter
/// (or "+N" points in slow motion); a ball knocks it down. Leaving the shelf end or falling out of
/// sight hands it back to CanHitManager's pool through EventLeftScreen.
/// </summary>
public class CharCan : ShelfCan
{
	public static event System.Action<CharCan, Ball> EventHitByBall;
	public static event System.Action<CharCan> EventLeftScreen;

	private TextMesh m_coText;

	public int ShelfIndex { get; private set; }
	public int Points { get; private set; }
	public char SavedChar { get; private set; }
	public bool HitByBall { get; private set; }

	protected override bool CanBeHit { get { return !HitByBall; } }

	protected override void Awake()
	{
		m_coText = GetComponentInChildren<TextMesh>();
		base.Awake();
	}

	public void StartMoving(Vector3 vLeft, Vector3 vRight, float fVelocity, int nShelfIndex, string sText, int nPoints)
	{
		StartSliding(vLeft, vRight, fVelocity);
		ShelfIndex = nShelfIndex;
		Points = nPoints;
		SetText(sText);
		HitByBall = false;
	}

	public void SetPointsAndText(int nPoints)
	{
		Points = nPoints;
		SetText("+" + nPoints);
	}

	public void EvHitInstantKill(Vector3 vDirection)
	{
		// No more hit events once the hazard has ended the round.
		HitByBall = true;
		Fall(vDirection);
	}

	private void SetText(string sText)
	{
		SavedChar = sText.Length > 0 ? sText[0] : ' ';
		if (m_coText)
			m_coText.text = sText;
	}

	protected override void OnHitByBall(Ball coBall)
	{
		// HitByBall is still false inside the event: CanHitManager scores slow-motion cans on it.
		if (EventHitByBall != null)
			EventHitByBall(this, coBall);
		HitByBall = true;
	}

	protected override void OnGone()
	{
		if (EventLeftScreen != null)
			EventLeftScreen(this);
	}
}
