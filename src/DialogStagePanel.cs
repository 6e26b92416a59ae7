using UnityEngine;

/// <summary>
/// The minigame's stage panel: a restart button and a back-to-menu button (which loads the menu,
/// scene 1).
/// </summary>
public class DialogStagePanel : MonoBehaviour
{
	public GameObject _BtnRestart;
	public GameObject _BtnBackToMainMenu;

	public static event System.Action EventYesRestartPressed;
	public static event System.Action EventYesBackToMainMenuPressed;

	private void Update()
	{
		if (!Input.GetMouseButtonDown(0))
			return;
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (_BtnRestart.collider.Raycast(ray, out hit, 100f))
		{
			if (EventYesRestartPressed != null)
				EventYesRestartPressed();
		}
		else if (_BtnBackToMainMenu.collider.Raycast(ray, out hit, 100f))
		{
			if (EventYesBackToMainMenuPressed != null)
				EventYesBackToMainMenuPressed();
			Application.LoadLevel(1);
		}
	}
}
