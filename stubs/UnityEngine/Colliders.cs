// Stand-in for Unity's colliders, Collision, ContactPoint, Ray and RaycastHit (UnityEngine): spheres and axis-aligned boxes.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public Bounds bounds { get { Shape s = GetShape(); return new Bounds(s.c, s.e * 2); } }

		internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy && HasShape; } }
		internal virtual bool HasShape { get { return true; } }

		internal abstract Shape GetShape();

		// The world box of a local box: centre through the transform, extents scaled and turned (then axis-aligned).
		internal Shape Box(Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale, h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			Quaternion q = transform.rotation;
			Vector3 r = q * Vector3.right, u = q * Vector3.up, f = q * Vector3.forward;
			Vector3 e = new Vector3(
				Math.Abs(r.x) * h.x + Math.Abs(u.x) * h.y + Math.Abs(f.x) * h.z,
				Math.Abs(r.y) * h.x + Math.Abs(u.y) * h.y + Math.Abs(f.y) * h.z,
				Math.Abs(r.z) * h.x + Math.Abs(u.z) * h.y + Math.Abs(f.z) * h.z);
			return new Shape { c = transform.TransformPoint(center), e = e };
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float range)
		{
			hit = new RaycastHit();
			if (!Live) return false;
			Shape s = GetShape();
			float t;
			if (!s.Cast(ray.origin, ray.direction, out t) || t > range) return false;
			// Only point is filled; Unity's hit also carries distance, normal and collider, which
			// this hit has none of.
			hit = new RaycastHit { point = ray.GetPoint(t) };
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Shape GetShape()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Shape { sphere = true, c = transform.TransformPoint(center), r = r, e = new Vector3(r, r, r) };
		}
	}

	/// <summary>
	/// Unity's BoxCollider turns with its transform, but this one is kept axis-aligned, so a turned
	/// box reaches further than Unity's: a unit cube turned 45° about y gets x and z half extents
	/// of about 0.707 instead of 0.5.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Shape GetShape() { return Box(center, size); }
	}

	// Without a mesh it touches nothing, as in Unity.
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override bool HasShape { get { return sharedMesh != null; } }

		/// <summary>
		/// Unity collides against the mesh's own triangles; here only the box around the mesh
		/// bounds counts, so the mesh is hit wherever that box is.
		/// </summary>
		internal override Shape GetShape()
		{
			Bounds b = sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
			return Box(b.center, b.size);
		}
	}

	// A world shape: a sphere (c, r) or an axis-aligned box (c, half extents e); e bounds both.
	internal struct Shape
	{
		public bool sphere;
		public Vector3 c, e;
		public float r;

		static float Clamp(float v, float lo, float hi) { return v < lo ? lo : v > hi ? hi : v; }
		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static Vector3 Axis(int i, float s) { return i == 0 ? new Vector3(s, 0, 0) : i == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s); }

		public Vector3 Closest(Vector3 p)
		{
			if (sphere) { Vector3 d = p - c; float m = d.magnitude; return m <= r ? p : c + d * (r / m); }
			return new Vector3(Clamp(p.x, c.x - e.x, c.x + e.x), Clamp(p.y, c.y - e.y, c.y + e.y), Clamp(p.z, c.z - e.z, c.z + e.z));
		}

		// Signed penetration depth of a into b (negative: the gap), the normal from a to b and a contact point.
		public static float Test(Shape a, Shape b, out Vector3 n, out Vector3 p)
		{
			if (a.sphere && b.sphere)
			{
				Vector3 d = b.c - a.c; float m = d.magnitude;
				n = m > 1e-6f ? d / m : Vector3.up;
				p = a.c + n * (a.r - (a.r + b.r - m) * 0.5f);
				return a.r + b.r - m;
			}
			if (a.sphere || b.sphere)
			{
				Shape s = a.sphere ? a : b, x = a.sphere ? b : a;
				Vector3 q = x.Closest(s.c), d = s.c - q; float m = d.magnitude, depth;
				if (m > 1e-6f) { n = d / m; depth = s.r - m; }
				else
				{
					int k = 0; float best = float.MaxValue;
					for (int i = 0; i < 3; i++) { float f = Get(x.e, i) - Math.Abs(Get(s.c, i) - Get(x.c, i)); if (f < best) { best = f; k = i; } }
					float sign = Get(s.c, k) >= Get(x.c, k) ? 1 : -1;
					n = Axis(k, sign); depth = s.r + best;
					q = s.c - n * best;
				}
				p = q;
				if (a.sphere) n = -n;	// n pointed from the box to the sphere
				return depth;
			}
			float dmin = float.MaxValue; int ax = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = Get(a.e, i) + Get(b.e, i) - Math.Abs(Get(b.c, i) - Get(a.c, i));
				if (o < dmin) { dmin = o; ax = i; }
			}
			n = Axis(ax, Get(b.c, ax) >= Get(a.c, ax) ? 1 : -1);
			Vector3 l1 = a.c - a.e, l2 = b.c - b.e, h1 = a.c + a.e, h2 = b.c + b.e;
			p = new Vector3(Math.Max(l1.x, l2.x) + Math.Min(h1.x, h2.x), Math.Max(l1.y, l2.y) + Math.Min(h1.y, h2.y), Math.Max(l1.z, l2.z) + Math.Min(h1.z, h2.z)) * 0.5f;
			return dmin;
		}

		// Ray from o along unit d: the entry distance; a ray starting inside misses, as in Unity.
		public bool Cast(Vector3 o, Vector3 d, out float t)
		{
			t = 0;
			if (sphere)
			{
				Vector3 oc = o - c; float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r, disc = b * b - cc;
				if (cc <= 0 || b > 0 || disc < 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				return true;
			}
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; bool entered = false;
			for (int i = 0; i < 3; i++)
			{
				float oi = Get(o, i), di = Get(d, i), lo = Get(c, i) - Get(e, i), hi = Get(c, i) + Get(e, i);
				if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return false; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; }
				if (t1 > tmin) { tmin = t1; entered = true; }
				if (t2 < tmax) tmax = t2;
			}
			if (!entered || tmin < 0 || tmax < tmin) return false;
			t = tmin;
			return true;
		}
	}

	public struct ContactPoint
	{
		/// <summary>
		/// Unity's contact also gives a normal and the two colliders; here a contact is only its
		/// point.
		/// </summary>
		public Vector3 point { get; internal set; }
	}

	// What one side of a collision learns of the other side.
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public struct Ray
	{
		Vector3 d;
		public Vector3 origin { get; }
		public Vector3 direction { get { return d; } }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; d = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + d * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
	}
}
