// Stand-in for Unity's AnimationCurve and Keyframe (UnityEngine): cubic Hermite curves through keys, clamped outside.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_aKeys = new Keyframe[0];

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Copies in and out, as Unity does; kept sorted by time.
		public Keyframe[] keys {
			get { return (Keyframe[])m_aKeys.Clone(); }
			set { m_aKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_aKeys, (a, b) => a.time.CompareTo(b.time)); }
		}

		public float Evaluate(float time)
		{
			int n = m_aKeys.Length;
			if(n == 0) return 0f;
			if(time <= m_aKeys[0].time) return m_aKeys[0].value;
			if(time >= m_aKeys[n - 1].time) return m_aKeys[n - 1].value;
			int i = 0;
			while(time > m_aKeys[i + 1].time) i++;
			Keyframe k0 = m_aKeys[i], k1 = m_aKeys[i + 1];
			float dt = k1.time - k0.time;
			if(dt <= 0f) return k1.value;
			// An infinite tangent makes a step, as in Unity.
			if(float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
		}
	}
}
