// Stand-in for Unity's Bounds (UnityEngine): an axis-aligned box from its center and size.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		Vector3 m_vExtents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; m_vExtents = size * 0.5f; }
		public Vector3 size { get { return m_vExtents * 2f; } }
		public Vector3 min { get { return center - m_vExtents; } }
		public Vector3 max { get { return center + m_vExtents; } }

		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
			m_vExtents = (hi - lo) * 0.5f; center = lo + m_vExtents;
		}
	}
}
