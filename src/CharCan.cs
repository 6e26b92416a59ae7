using UnityEngine;

/// <summary>
/// A pooled letter can of the minigame: slides along a shelf from left to right showing one letter
/// (or "+N" points in slow motion); a ball knocks it down. Leaving the shelf end or falling out of
/// sight hands it back to CanHitManager's pool through EventLeftScreen.
/// </summary>
public class CharCan : MonoBehaviour
{
	public float _KillHeight = -15;
	/// <summary>
	/// Scaled seconds a knocked can may fall before it counts as gone, should it rest on something
	/// above the kill height.
	/// </summary>
	public float _MaxFallTime = 3;

	public static event System.Action<CharCan, Ball> EventHitByBall;
	public static event System.Action<CharCan> EventLeftScreen;

	private TextMesh m_coText;
	private Quaternion m_qStartRotation;
	private Vector3 m_vLeft;
	private Vector3 m_vDir;
	private float m_fLength;
	private float m_fDist;
	private float m_fVelocity;
	private float m_fFallTime;
	private bool m_bOnShelf;
	private bool m_bFalling;

	public int ShelfIndex { get; private set; }
	public int Points { get; private set; }
	public char SavedChar { get; private set; }
	public bool HitByBall { get; private set; }

	private void Awake()
	{
		m_coText = GetComponentInChildren<TextMesh>();
		m_qStartRotation = transform.rotation;
		rigidbody.isKinematic = true;
	}

	private void Start()
	{
		// A pooled copy waits hidden until CanHitManager puts it on a shelf.
		if (!m_bOnShelf && !m_bFalling)
			gameObject.SetActive(false);
	}

	public void StartMoving(Vector3 vLeft, Vector3 vRight, float fVelocity, int nShelfIndex, string sText, int nPoints)
	{
		gameObject.SetActive(true);
		m_vLeft = vLeft;
		m_vDir = (vRight - vLeft).normalized;
		m_fLength = (vRight - vLeft).magnitude;
		m_fDist = 0;
		m_fVelocity = fVelocity;
		ShelfIndex = nShelfIndex;
		Points = nPoints;
		SetText(sText);
		HitByBall = false;
		m_bOnShelf = true;
		m_bFalling = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.position = vLeft;
		transform.rotation = m_qStartRotation;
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

	public void SetActive(bool bActive)
	{
		if (!bActive)
		{
			m_bOnShelf = false;
			m_bFalling = false;
		}
		gameObject.SetActive(bActive);
	}

	private void SetText(string sText)
	{
		SavedChar = sText.Length > 0 ? sText[0] : ' ';
		if (m_coText)
			m_coText.text = sText;
	}

	private void Update()
	{
		if (m_bOnShelf)
		{
			m_fDist += m_fVelocity * Time.deltaTime;
			transform.position = m_vLeft + m_vDir * Mathf.Min(m_fDist, m_fLength);
			if (m_fDist >= m_fLength)
				EvLeftScreen();
		}
		else if (m_bFalling)
		{
			m_fFallTime += Time.deltaTime;
			if (transform.position.y < _KillHeight || m_fFallTime >= _MaxFallTime)
				EvLeftScreen();
		}
	}

	private void OnCollisionEnter(Collision coCollision)
	{
		if (HitByBall)
			return;
		Ball coBall = coCollision.gameObject.GetComponent<Ball>();
		if (coBall == null)
			return;
		coBall.NumHitCans++;
		// HitByBall is still false inside the event: CanHitManager scores slow-motion cans on it.
		if (EventHitByBall != null)
			EventHitByBall(this, coBall);
		HitByBall = true;
		Fall(coCollision.relativeVelocity * 0.5f);
	}

	private void Fall(Vector3 vVelocity)
	{
		m_bOnShelf = false;
		m_bFalling = true;
		m_fFallTime = 0;
		rigidbody.isKinematic = false;
		rigidbody.velocity = vVelocity;
	}

	private void EvLeftScreen()
	{
		SetActive(false);
		if (EventLeftScreen != null)
			EventLeftScreen(this);
	}
}
