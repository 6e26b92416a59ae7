using UnityEngine;

/// <summary>
/// Shows and hides a panel by scaling its transform between zero and its original scale, over
/// _Time real seconds (timeScale does not matter).
/// </summary>
public class DialogScaleInOut : MonoBehaviour
{
	public float		_Time = 0.3f;

	private Vector3		m_vScale;
	private bool		m_bInit = false;
	private bool		m_bVisible = true;
	// 0 schowany .. 1 pelna skala
	private float		m_fScale = 1;

	public bool Visible
	{
		get { return m_bVisible; }
		set
		{
			Init();
			m_bVisible = value;
			// Update runs only while the scale is on its way.
			enabled = true;
		}
	}

	void Awake()
	{
		Init();
	}

	// The original scale is read once, also when a call comes before Awake.
	void Init()
	{
		if(m_bInit) return;
		m_bInit = true;
		m_vScale = transform.localScale;
	}

	/// <summary>
	/// Shows or hides at once, without the animation.
	/// </summary>
	public void SetVisible(bool bVisible)
	{
		Init();
		m_bVisible = bVisible;
		m_fScale = bVisible ? 1 : 0;
		transform.localScale = m_vScale * m_fScale;
		enabled = false;
	}

	void Update()
	{
		float fTarget = m_bVisible ? 1 : 0;
		float fStep = GameInput.DeltaTimeNoScale / _Time;
		// Goes on from the current scale, so reversing mid-way does not jump.
		m_fScale = m_bVisible ? Mathf.Min(m_fScale + fStep, 1) : Mathf.Max(m_fScale - fStep, 0);
		transform.localScale = m_vScale * m_fScale;
		if(m_fScale == fTarget)
		{
			enabled = false;
		}
	}
}
