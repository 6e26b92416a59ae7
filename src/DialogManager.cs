using UnityEngine;

/// <summary>
/// Shows the minigame's dialogs by name: the dialog object of that name gets the "Show" message.
/// </summary>
public class DialogManager : TSingleton<DialogManager>
{
	public GameObject[] _Dialogs;

	public void ShowDialog(string sName)
	{
		for (int i = 0; i < _Dialogs.Length; ++i)
		{
			if (_Dialogs[i] != null && _Dialogs[i].name == sName)
			{
				_Dialogs[i].SendMessage("Show");
				return;
			}
		}
		IDebug.error("No dialog " + sName);
	}
}
