using UnityEngine;

/// <summary>
/// The bonus time can: CanHitManager activates it now and then; it slides from _StartPoint to
/// _EndPoint, and a ball hitting it adds _ExtraSeconds to the round. Once hit and fallen, or past
/// its end point, it raises EventCanDeactivated so the next one is timed.
/// </summary>
public class TimeCan : MonoBehaviour
{
	public int _ExtraSeconds = 5;
	public Transform _StartPoint;
	public Transform _EndPoint;
	public float _Velocity = 2;
	public float _KillHeight = -15;
	public float _MaxFallTime = 3;

	public static event System.Action<TimeCan> EventHitByBall;
	public static event System.Action<TimeCan> EventCanDeactivated;

	private Quaternion m_qStartRotation;
	private float m_fDist;
	private float m_fFallTime;
	private bool m_bOnShelf;
	private bool m_bFalling;

	public bool IsActive { get { return m_bOnShelf || m_bFalling; } }

	private void Awake()
	{
		m_qStartRotation = transform.rotation;
		rigidbody.isKinematic = true;
	}

	private void Start()
	{
		if (!IsActive)
			gameObject.SetActive(false);
	}

	public void Activate()
	{
		gameObject.SetActive(true);
		m_fDist = 0;
		m_bOnShelf = true;
		m_bFalling = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.position = _StartPoint.position;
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
			Vector3 vPath = _EndPoint.position - _StartPoint.position;
			m_fDist += _Velocity * Time.deltaTime;
			transform.position = _StartPoint.position + vPath.normalized * Mathf.Min(m_fDist, vPath.magnitude);
			if (m_fDist >= vPath.magnitude)
				EvDeactivated();
		}
		else if (m_bFalling)
		{
			m_fFallTime += Time.deltaTime;
			if (transform.position.y < _KillHeight || m_fFallTime >= _MaxFallTime)
				EvDeactivated();
		}
	}

	private void OnCollisionEnter(Collision coCollision)
	{
		if (!m_bOnShelf)
			return;
		Ball coBall = coCollision.gameObject.GetComponent<Ball>();
		if (coBall == null)
			return;
		// Counted like any can, so a letter can hit after it is not the ball's first.
		coBall.NumHitCans++;
		if (EventHitByBall != null)
			EventHitByBall(this);
		m_bOnShelf = false;
		m_bFalling = true;
		m_fFallTime = 0;
		rigidbody.isKinematic = false;
		rigidbody.velocity = coCollision.relativeVelocity * 0.5f;
	}

	private void EvDeactivated()
	{
		SetActive(false);
		if (EventCanDeactivated != null)
			EventCanDeactivated(this);
	}
}
