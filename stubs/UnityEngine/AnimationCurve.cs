// Stand-in for Unity's AnimationCurve and Keyframe (UnityEngine): cubic Hermite curves through keys, clamped outside.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_aKeys = new Keyframe[0];

		// A copy of the keys, sorted by time.
		public AnimationCurve(params Keyframe[] keys)
		{
			m_aKeys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
			Array.Sort(m_aKeys, (a, b) => a.time.CompareTo(b.time));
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
			// Flat at every key: the cubic eases out of one key's value into the next one's.
			float t = (time - k0.time) / dt;
			return k0.value + (k1.value - k0.value) * t * t * (3f - 2f * t);
		}
	}
}
