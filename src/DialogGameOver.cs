using UnityEngine;

/// <summary>
/// Shown when the round ends; its continue button starts the next round.
/// </summary>
public class DialogGameOver : MonoBehaviour
{
	public GameObject _Panel;
	public GameObject _BtnContinue;

	public static event System.Action EventBtnContinuePressed;

	private void Awake()
	{
		CanHitManager.EventGameOver += Show;
		DialogStagePanel.EventYesRestartPressed += Hide;
		_Panel.SetActive(false);
	}

	private void OnDestroy()
	{
		CanHitManager.EventGameOver -= Show;
		DialogStagePanel.EventYesRestartPressed -= Hide;
	}

	public void Show()
	{
		_Panel.SetActive(true);
	}

	// A restart from the stage panel starts the next round too.
	private void Hide()
	{
		_Panel.SetActive(false);
	}

	private void Update()
	{
		RaycastHit hit;
		if (_Panel.activeSelf && Input.GetMouseButtonDown(0) && _BtnContinue.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f))
		{
			_Panel.SetActive(false);
			if (EventBtnContinuePressed != null)
				EventBtnContinuePressed();
		}
	}
}
