/*
 * Horizontal image carousel driven by one scalar, m_fCurrentPos, measured so that image i rests at
 * i × _ImageWidth. A state machine runs it: Enable animates the carousel to position 0 or out to
 * −2 widths, and the drag methods, called from outside, follow pointer motion and then snap to an
 * image. UpdateDrag turns the position into a selected index and places only that image and its
 * two neighbours, keeping just those three active. Update runs only during animations and disables
 * itself in resting states. A sound plays when the position enters or leaves _MinDistPlaySfx
 * around the selected image.
 */
using UnityEngine;

public class ImageSliderComponent : MonoBehaviour
{
	#region Data
	public float						_DragSpeed = 15;
	/// <summary>
	/// Longest drag, in real seconds, that still counts as a flick to the neighbouring page.
	/// </summary>
	public float						_SwitchPageTimeSensivity = 0.15f;
    /// <summary>
    /// Overscroll allowed past both ends; drag targets are clamped to [-_ExtraWidth, m_fMaxPos].
    /// </summary>
    public float _ExtraWidth;
	public float						_ImageWidth = 5;
	public float						_TimeShowHide = 0.75f;
	public float						_MinDistPlaySfx = 0.5f;

    public AudioSource _SfxPageSlide;
    public AnimationCurve _Animation;
    public Transform[]					_Images;
	/// <summary>
	/// −1 means no selection, so the next UpdateDrag sees a change and reactivates images.
	/// </summary>
	private int							m_nSelectedImage = -1;
	private int							m_nPrevSelectedImage;
	private int							m_nPressedImage;
	private float						m_fStartDragPos;
	private float						m_fCurrentPos;
	private float						m_fDestPos;
	private float						m_fStartPos;
	/// <summary>
	/// For example, 4 images of width 5 with extra width 1 give 3 × 5 + 1 = 16.
	/// </summary>
	private float						m_fMaxPos = 1;
	private float						m_fTimer;
	private float						m_fTimeStartDrag;
	private EState						m_eState;
	private Vector3						m_vPrevPos;
	private Vector3						m_vSliderPos;
	private Vector3						m_vNextImageVec;
	private Vector3						m_vPrevImageVec;

	public event System.Action			EventEndHiding;
	public bool CanDrag { get { return m_eState != EState.HIDE && m_eState != EState.HIDING && m_eState != EState.SHOWING; } }

	/// <summary>
	/// Both directions start from the current position, so reversing mid-animation stays smooth; a
	/// repeated set in the same direction is ignored. At −2 widths the selection clamps to 0, so
	/// the first image sits two widths right of its rest spot.
	/// </summary>
	public bool Enable
	{
		get	{ return m_eState != EState.HIDE && m_eState != EState.HIDING;}
		set
		{
			if(value)
			{
				if(m_eState == EState.HIDE || m_eState == EState.HIDING)
				{
					m_fStartPos = m_fCurrentPos;
					m_fDestPos = 0;
					m_fTimer = 0;
					m_eState = EState.SHOWING;
					enabled = true;
				}
			}
			else
			{
				if(m_eState != EState.HIDE && m_eState != EState.HIDING)
				{
					m_eState = EState.HIDING;
					m_fStartPos = m_fCurrentPos;
					m_fDestPos = -_ImageWidth * 2;
					m_fTimer = 0;
					enabled = true;
				}
			}
		}
	}
	#endregion

	#region Init
	private void Awake()
	{
		m_fCurrentPos = -_ImageWidth * 2;
		m_fStartPos = m_fCurrentPos;
		m_fDestPos = m_fStartPos;
		m_fMaxPos = (_Images.Length - 1) * _ImageWidth + _ExtraWidth;
		m_vSliderPos = transform.localPosition;
		m_vNextImageVec = Vector3.right * _ImageWidth;
		m_vPrevImageVec = Vector3.right * -_ImageWidth;
	}


	/// <summary>
	/// Places the images once for the hidden position, then waits for Enable.
	/// </summary>
	private void Start()
	{
		UpdateDrag();
		enabled = false;
	}
	#endregion

	#region Unity Functions

	/// <summary>
	/// Resting states switch the component off; animating states advance each frame.
	/// </summary>
	private void Update()
	{
		switch(m_eState)
		{
			case EState.HIDE:
				enabled = false;
				break;
			case EState.HIDING:
				UpdateHiding();
				break;
			case EState.ACTIVE:
				enabled = false;
				break;
			case EState.SHOWING:
				UpdateShowing();
				break;
			case EState.DRAG:
				enabled = false;
				break;
			case EState.MOVING:
				UpdateMoving();
				break;
		}
	}
	#endregion

    #region Hiding/Show/Moving
    void UpdateHiding()
	{
		// On the final frame, the images are hidden and selection is reset without calling
		// UpdateDrag, so they stay hidden.
		m_fTimer += GameInput.DeltaTimeNoScale;
		if(m_fTimer >= _TimeShowHide)
		{
			m_fTimer = _TimeShowHide;
			m_eState = EState.HIDE;
			SetAllVisible(false);
			m_fCurrentPos = m_fDestPos;
			m_nSelectedImage = -1;
			if(EventEndHiding != null)
				EventEndHiding();
		}
		else
		{
			// The curve maps the normalised time 0..1 to the blend factor.
			m_fCurrentPos = Mathf.Lerp(m_fStartPos, m_fDestPos, _Animation.Evaluate(m_fTimer / _TimeShowHide));
			UpdateDrag();
		}
	}

    void UpdateMoving()
    {
        // The timer is clamped before the lerp, so the last frame lands exactly on m_fDestPos.
        m_fTimer += GameInput.DeltaTimeNoScale;
        if (m_fTimer >= _TimeShowHide)
        {
            m_fTimer = _TimeShowHide;
            m_eState = EState.ACTIVE;
        }

        float fPrevPos = m_fCurrentPos;
        m_fCurrentPos = Mathf.Lerp(m_fStartPos, m_fDestPos, _Animation.Evaluate(m_fTimer / _TimeShowHide));

        CheckSfxZapadkaOut(fPrevPos, m_fCurrentPos);

        UpdateDrag();
    }

    void UpdateShowing()
	{
		m_fTimer += GameInput.DeltaTimeNoScale; 
		if(m_fTimer >= _TimeShowHide)
		{
			m_fTimer = _TimeShowHide;
			m_eState = EState.ACTIVE;
		}

        float fPrevPos = m_fCurrentPos;
        m_fCurrentPos = Mathf.Lerp(m_fStartPos, m_fDestPos, _Animation.Evaluate(m_fTimer / _TimeShowHide));

        CheckSfxZapadkaIn(fPrevPos, m_fCurrentPos);

        UpdateDrag();
	}

    /// <summary>
    /// Plays when the position moves into range of the selected image. With width 5, selection 1
    /// and range 0.5, a step from 4.2 (distance 0.8) to 4.6 (distance 0.4) plays it.
    /// </summary>
    void CheckSfxZapadkaIn(float fPrevPos, float fCurrPos)
    {
        if (_SfxPageSlide)
        {
            float fDist = Mathf.Abs(fPrevPos - m_nSelectedImage * _ImageWidth);
            if (fDist > _MinDistPlaySfx)
            {
                float fDist2 = Mathf.Abs(fCurrPos - m_nSelectedImage * _ImageWidth);
                if (fDist2 <= _MinDistPlaySfx)
                {
                    _SfxPageSlide.Play();
                }
            }
        }
    }

    /// <summary>
    /// Plays when the position moves out of range of the selected image.
    /// </summary>
    void CheckSfxZapadkaOut(float fPrevPos, float fCurrPos)
    {
        if (_SfxPageSlide)
        {
            float fDist = Mathf.Abs(fPrevPos - m_nSelectedImage * _ImageWidth);
            if (fDist < _MinDistPlaySfx)
            {
                float fDist2 = Mathf.Abs(fCurrPos - m_nSelectedImage * _ImageWidth);
                if (fDist2 >= _MinDistPlaySfx)
                {
                    _SfxPageSlide.Play();
                }
            }
        }
    }

    #endregion

    #region Drag
    public void EvStartDrag(Vector3 vPos)
	{
		if(CanDrag)
		{
			m_fStartDragPos = m_fCurrentPos;
			m_fDestPos = m_fCurrentPos;
			m_vPrevPos = vPos;
			m_eState = EState.DRAG;
			m_nPressedImage = m_nSelectedImage;
			m_fTimeStartDrag = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Screen motion becomes world x through the camera, and dragging right lowers the target. The
	/// position follows by _DragSpeed × delta, for example 15 × 0.016 = 0.24 of the gap per call.
	/// </summary>
	public void Drag(Vector3 vPos, Camera coCam)
	{
		if(m_eState == EState.DRAG)
		{
			Vector3 vDiff = coCam.ScreenToWorldPoint(vPos) - coCam.ScreenToWorldPoint(m_vPrevPos);
			m_vPrevPos = vPos;

            float fPrevPos = m_fCurrentPos;
            m_fDestPos -= vDiff.x;
			m_fDestPos = Mathf.Clamp(m_fDestPos, -_ExtraWidth, m_fMaxPos);
			m_fCurrentPos = Mathf.Lerp(m_fCurrentPos, m_fDestPos, _DragSpeed * GameInput.DeltaTimeNoScale);

            CheckSfxZapadkaOut(fPrevPos, m_fCurrentPos);

			UpdateDrag();
		}
	}

	public void EvEndDrag(Vector3 vPos)
	{
		// Only a drag that EvStartDrag accepted is ended, so a show or hide animation runs on.
		if(m_eState != EState.DRAG)
			return;
		// A quick drag moves one page from the image pressed, in the drag direction. Otherwise the
		// target is the image UpdateDrag last selected; at width 5 and position 7.6 that is
		// round(1.52) = 2.
		m_eState = EState.MOVING;
		float fDiff = m_fCurrentPos - m_fStartDragPos;
		if(fDiff > 0 && Time.realtimeSinceStartup - m_fTimeStartDrag <= _SwitchPageTimeSensivity && m_nPressedImage < _Images.Length - 1)
			m_nSelectedImage = m_nPressedImage + 1;
		if(fDiff < 0 && Time.realtimeSinceStartup - m_fTimeStartDrag <= _SwitchPageTimeSensivity && m_nPressedImage > 0)
			m_nSelectedImage = m_nPressedImage - 1;

		m_fStartPos = m_fCurrentPos;
		m_fDestPos = m_nSelectedImage * _ImageWidth;
		m_fTimer = 0;
		enabled = true;
		// UpdateDrag recomputes the selection from the position; the snap target is already held
		// in m_fDestPos.
		UpdateDrag();
	}

	/// <summary>
	/// The selection is round(position / width), clamped. At width 5 and position 6 the selection
	/// is 1 and that image's x is −1, with its neighbours one width to either side.
	/// </summary>
	void UpdateDrag()
	{
		m_nPrevSelectedImage = m_nSelectedImage;
		m_nSelectedImage = Mathf.RoundToInt(m_fCurrentPos / _ImageWidth);
		m_nSelectedImage = Mathf.Clamp(m_nSelectedImage, 0, _Images.Length - 1);

		// Set the position of the selected images
		Vector3 vLocalPos = Vector3.zero;
		vLocalPos.x = -m_fCurrentPos + m_nSelectedImage * _ImageWidth;
		_Images[m_nSelectedImage].localPosition = vLocalPos;

		// Set the position of the next and previous images
		if(m_nSelectedImage < _Images.Length - 1)
			_Images[m_nSelectedImage + 1].localPosition = _Images[m_nSelectedImage].localPosition + m_vNextImageVec;
		if(m_nSelectedImage > 0)
			_Images[m_nSelectedImage - 1].localPosition = _Images[m_nSelectedImage].localPosition + m_vPrevImageVec;

		// Show active images and hide the other ones
		if(m_nPrevSelectedImage != m_nSelectedImage)
        {
			_Images[m_nSelectedImage].gameObject.SetActive(true);
			if(m_nSelectedImage > 0)
				_Images[m_nSelectedImage - 1].gameObject.SetActive(true);
			if(m_nSelectedImage < _Images.Length - 1)
				_Images[m_nSelectedImage + 1].gameObject.SetActive(true);
			for(int i = 0; i < _Images.Length; ++i)
			{
				if((i != (m_nSelectedImage - 1))
					&& (i != m_nSelectedImage)
					&& (i != (m_nSelectedImage + 1)))
						_Images[i].gameObject.SetActive(false);
			}
		}
	}
	#endregion

	public void SetAllVisible(bool bVisible)
	{
		for(int i = 0; i < _Images.Length; ++i)
			_Images[i].gameObject.SetActive(bVisible);
	}

	enum EState
	{
		HIDE,
		SHOWING,
		ACTIVE,
		DRAG,
		HIDING,
		MOVING,
	}

	#region DEBUG
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + Vector3.right * _ImageWidth);

		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position + Vector3.up, transform.position + new Vector3(_MinDistPlaySfx, 1, 0));
	}

	/// <summary>
	/// Editor menu action that fills _Images with the direct children in hierarchy order.
	/// </summary>
	[ContextMenu("InitImages")]
	public void InitImages()
	{
		_Images = new Transform[transform.childCount];
		for(int i = 0; i < transform.childCount; ++i)
			_Images[i] = transform.GetChild(i);
	}
	#endregion

}
