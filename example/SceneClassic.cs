// Scene 3, the classic mode: only its status lives in these files (its game does not), with the can killer below.
using UnityEngine;

public static partial class Scenes
{
	static void Classic()
	{
		MainCamera();
		Make("GameStatusNormal", Vector3.zero).AddComponent<GameStatusNormal>();
		Common();
		// Where cans leave the play area: PuszkaKiller hands them to GameStatusNormal, which removes them.
		Box("PuszkaKiller", new Vector3(0, -8, 10), new Vector3(30, 1, 10), typeof(PuszkaKiller)).collider.isTrigger = true;
	}
}
