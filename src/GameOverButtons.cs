using UnityEngine;

/// <summary>
/// The game-over buttons of the practice and time attack modes: Menu fades back to the menu (scene 1),
/// Again to the running mode's own scene.
/// </summary>
public class GameOverButtons : MonoBehaviour
{
	public GameObject _BtnMenu;
	public GameObject _BtnAgain;

	private void Update()
	{
		if (!Input.GetMouseButtonDown(0))
			return;
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (_BtnMenu.collider.Raycast(ray, out hit, 100f))
			Restart(1);
		else if (_BtnAgain.collider.Raycast(ray, out hit, 100f))
			Restart(Application.loadedLevel);
	}

	private void Restart(int nTarget)
	{
		if (GameStatusTA.instance != null)
			GameStatusTA.instance.Restart(nTarget);
		else
			GameStatusPractice.instance.Restart(nTarget);
	}
}
