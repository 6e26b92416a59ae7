// Scene 5, the letter-can minigame.
using UnityEngine;

public static partial class Scenes
{
	static void Minigame()
	{
	}
}
