// Stand-in for Unity's Random (UnityEngine): a seedable generator over System.Random.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_cRandom = new System.Random(0);

		// Host.Reset calls this: back to seed 0, so every run draws the same numbers.
		internal static void Reset() { s_cRandom = new System.Random(0); }

		// 0 to 1, both ends included.
		public static float value { get { return (float)(s_cRandom.Next(0, (1 << 24) + 1) / (double)(1 << 24)); } }

		// min included, max excluded; max <= min gives min.
		public static int Range(int min, int max) { return max > min ? s_cRandom.Next(min, max) : min; }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f); while(v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 onUnitSphere {
			get {
				Vector3 v;
				do v = insideUnitSphere; while(v.sqrMagnitude < 1e-6f);
				return v.normalized;
			}
		}
	}
}
