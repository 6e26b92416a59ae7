// Scene 3, the classic mode.
using UnityEngine;

public static partial class Scenes
{
	static void Classic()
	{
	}
}
