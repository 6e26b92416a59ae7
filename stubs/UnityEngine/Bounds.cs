// Stand-in for Unity's Bounds (UnityEngine): an axis-aligned box from its center and size.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		Vector3 m_vExtents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; m_vExtents = size * 0.5f; }
		public Vector3 size { get { return m_vExtents * 2f; } set { m_vExtents = value * 0.5f; } }
		public Vector3 min { get { return center - m_vExtents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + m_vExtents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max) { m_vExtents = (max - min) * 0.5f; center = min + m_vExtents; }
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }

		public override string ToString() { return "Center: " + center + ", Extents: " + m_vExtents; }
	}
}
