// Stand-in for Unity's Time (UnityEngine): simulated time the host advances frame by frame.
using System;

namespace UnityEngine
{
	public static class Time
	{
		static float delta, scale = 1f, fixedDelta = 0.02f;
		static double scaled, real;
		internal static bool inFixed;

		public static float deltaTime { get { return inFixed ? fixedDelta : delta; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float time { get { return (float)scaled; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static int frameCount { get; private set; }
		internal static double timeExact { get { return scaled; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			// realtimeSinceStartup sums the frame steps the host passes in, not wall-clock time as
			// in Unity.
			real += dt;
			delta = dt * scale;
			scaled += delta;
		}

		internal static void Reset()
		{
			delta = 0; scale = 1f; fixedDelta = 0.02f; scaled = real = 0; inFixed = false; frameCount = 0;
		}
	}
}
