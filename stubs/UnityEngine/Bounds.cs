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
		public Vector3 extents { get { return m_vExtents; } set { m_vExtents = value; } }
		public Vector3 min { get { return center - m_vExtents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + m_vExtents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max) { m_vExtents = (max - min) * 0.5f; center = min + m_vExtents; }
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
		public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
		public void Expand(float amount) { m_vExtents += Vector3.one * (amount * 0.5f); }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}

		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, oa = o.min, ob = o.max;
			return a.x <= ob.x && b.x >= oa.x && a.y <= ob.y && b.y >= oa.y && a.z <= ob.z && b.z >= oa.z;
		}

		public override string ToString() { return "Center: " + center + ", Extents: " + m_vExtents; }
	}
}
