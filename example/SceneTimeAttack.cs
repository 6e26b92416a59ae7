// Scene 4, the time attack.
using UnityEngine;

public static partial class Scenes
{
	static void TimeAttack()
	{
	}
}
