using UnityEngine;

/// <summary>
/// What the minigame's cans share: a slide from a start point to an end point at a velocity in scaled
/// time, a fall when a ball hits, and being gone below _KillHeight or after _MaxFallTime. Subclasses
/// say what a hit and being gone mean.
/// </summary>
public class ShelfCan : MonoBehaviour
{
	public float _KillHeight = -15;
	/// <summary>
	/// Scaled seconds a knocked can may fall before it counts as gone, should it rest on something
	/// above the kill height.
	/// </summary>
	public float _MaxFallTime = 3;

	private Quaternion m_qStartRotation;
	private Vector3 m_vStart;
	private Vector3 m_vEnd;
	private float m_fVelocity;
	private float m_fDist;
	private float m_fFallTime;
	protected bool m_bOnShelf;
	protected bool m_bFalling;

	// Whether a ball hitting it now counts.
	protected virtual bool CanBeHit { get { return m_bOnShelf; } }

	// Raises the subclass's hit event; the fall follows.
	protected virtual void OnHitByBall(Ball coBall) { }

	// Raises the subclass's gone event, once it is inactive.
	protected virtual void OnGone() { }

	protected virtual void Awake()
	{
		m_qStartRotation = transform.rotation;
		rigidbody.isKinematic = true;
	}

	private void Start()
	{
		// A pooled copy waits hidden until it is put on its path.
		if (!m_bOnShelf && !m_bFalling)
			gameObject.SetActive(false);
	}

	protected void StartSliding(Vector3 vStart, Vector3 vEnd, float fVelocity)
	{
		gameObject.SetActive(true);
		m_vStart = vStart;
		m_vEnd = vEnd;
		m_fVelocity = fVelocity;
		m_fDist = 0;
		m_bOnShelf = true;
		m_bFalling = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.position = vStart;
		transform.rotation = m_qStartRotation;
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
			Vector3 vPath = m_vEnd - m_vStart;
			m_fDist += m_fVelocity * Time.deltaTime;
			transform.position = m_vStart + vPath.normalized * Mathf.Min(m_fDist, vPath.magnitude);
			if (m_fDist >= vPath.magnitude)
				EvGone();
		}
		else if (m_bFalling)
		{
			m_fFallTime += Time.deltaTime;
			if (transform.position.y < _KillHeight || m_fFallTime >= _MaxFallTime)
				EvGone();
		}
	}

	private void OnCollisionEnter(Collision coCollision)
	{
		if (!CanBeHit)
			return;
		Ball coBall = coCollision.gameObject.GetComponent<Ball>();
		if (coBall == null)
			return;
		// Counted like any can, so a letter can hit after it is not the ball's first.
		coBall.NumHitCans++;
		OnHitByBall(coBall);
		Fall(coCollision.relativeVelocity * 0.5f);
	}

	protected void Fall(Vector3 vVelocity)
	{
		m_bOnShelf = false;
		m_bFalling = true;
		m_fFallTime = 0;
		rigidbody.isKinematic = false;
		rigidbody.velocity = vVelocity;
	}

	private void EvGone()
	{
		SetActive(false);
		OnGone();
	}
}
