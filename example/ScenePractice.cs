// Scene 2, the practice (target) mode.
using UnityEngine;

public static partial class Scenes
{
	static void Practice()
	{
	}
}
