using UnityEngine;

/// <summary>
/// The pause dialog DialogManager shows when the app comes back: time stands still until its button
/// is tapped, then runs at the scale it had.
/// </summary>
public class DialogPause : MonoBehaviour
{
	public GameObject _Panel;
	public GameObject _BtnResume;

	public static event System.Action EvBtnPausePressed;

	private float m_fPrevTimeScale = 1;

	private void Awake()
	{
		_Panel.SetActive(false);
	}

	public void Show()
	{
		if (_Panel.activeSelf)
			return;
		m_fPrevTimeScale = Time.timeScale;
		Time.timeScale = 0;
		_Panel.SetActive(true);
	}

	private void Update()
	{
		RaycastHit hit;
		if (_Panel.activeSelf && Input.GetMouseButtonDown(0) && _BtnResume.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f))
		{
			Time.timeScale = m_fPrevTimeScale;
			_Panel.SetActive(false);
			if (EvBtnPausePressed != null)
				EvBtnPausePressed();
		}
	}
}
