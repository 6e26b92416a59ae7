using UnityEngine;

/// <summary>
/// The hazard can: slides along a shelf like a letter can; the first can a ball hits being this one
/// ends the round. Slow motion drops it off the shelf.
/// </summary>
public class InstantKillCan : MonoBehaviour
{
	public float _KillHeight = -15;
	public float _MaxFallTime = 3;

	public static event System.Action<InstantKillCan, Ball> EventHitByBall;
	public static event System.Action<InstantKillCan> EventLeftScreen;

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
	/// <summary>
	/// True while it slides on a shelf.
	/// </summary>
	public bool Visible { get { return m_bOnShelf; } }

	private void Awake()
	{
		m_qStartRotation = transform.rotation;
		rigidbody.isKinematic = true;
	}

	private void Start()
	{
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
		m_bOnShelf = true;
		m_bFalling = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.position = vLeft;
		transform.rotation = m_qStartRotation;
	}

	public void EvSlowMotionEnabled()
	{
		if (m_bOnShelf)
			Fall(Vector3.down);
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
		if (!m_bOnShelf)
			return;
		Ball coBall = coCollision.gameObject.GetComponent<Ball>();
		if (coBall == null)
			return;
		coBall.NumHitCans++;
		if (EventHitByBall != null)
			EventHitByBall(this, coBall);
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
