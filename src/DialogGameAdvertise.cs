using UnityEngine;

/// <summary>
/// The advert shown when the minigame opens: pages of an ImageSliderComponent dragged with the
/// finger; the play button slides them away, and when they are gone the game starts.
/// </summary>
public class DialogGameAdvertise : MonoBehaviour
{
	public ImageSliderComponent _Slider;
	public GameObject _BtnPlay;

	public static event System.Action EventEndHiding;

	private bool m_bDragging;
	private bool m_bHiding;

	private System.Collections.IEnumerator Start()
	{
		_Slider.EventEndHiding += EvSliderEndHiding;
		// One frame later, so the slider's own Start (which disables it) has run first.
		yield return null;
		_Slider.Enable = true;
	}

	private void Update()
	{
		if (m_bHiding)
			return;
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if (_Slider.Enable && _BtnPlay.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f))
			{
				m_bHiding = true;
				m_bDragging = false;
				_Slider.Enable = false;
				return;
			}
			// A press while the pages slide in is ignored, as the slider refuses it.
			m_bDragging = _Slider.CanDrag;
			if (m_bDragging)
				_Slider.EvStartDrag(Input.mousePosition);
		}
		else if (m_bDragging && Input.GetMouseButton(0))
		{
			_Slider.Drag(Input.mousePosition, Camera.main);
		}
		else if (m_bDragging && Input.GetMouseButtonUp(0))
		{
			m_bDragging = false;
			_Slider.EvEndDrag(Input.mousePosition);
		}
	}

	private void EvSliderEndHiding()
	{
		_Slider.EventEndHiding -= EvSliderEndHiding;
		if (EventEndHiding != null)
			EventEndHiding();
		gameObject.SetActive(false);
	}
}
