// Stand-in for Unity's Rigidbody, ForceMode and RigidbodyConstraints (UnityEngine): a plain body that Physics.Step moves.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		internal const float MaxAngularVelocity = 7f;
		public float mass = 1f, drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		[SerializeField] bool kinematic;
		Vector3 v, w;
		bool awake;	// a body never moved, pushed or hit sleeps: gravity leaves it where the scene put it

		public Vector3 velocity { get { return v; } set { v = value; if (value != Vector3.zero) awake = true; } }
		public Vector3 angularVelocity { get { return w; } set { w = value; if (value != Vector3.zero) awake = true; } }
		public bool isKinematic { get { return kinematic; } set { if (kinematic && !value) awake = true; kinematic = value; } }

		static Vector3 Change(Vector3 f, ForceMode mode, float m)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * (Time.fixedDeltaTime / m);
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / m;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (kinematic) return;
			v += Change(force, mode, mass); awake = true;
		}

		// Torque over a unit inertia per mass; the spin is capped like Unity's maxAngularVelocity (7 rad/s).
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (kinematic) return;
			w += Change(torque, mode, mass); awake = true;
			if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
		}

		// Pushes away from position, falling off linearly to nothing at radius (Unity's default mode is Force);
		// upwardsModifier lowers the apparent centre so the push lifts.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Collider c = GetComponent<Collider>();
			Vector3 p = c != null ? c.bounds.center : transform.position;
			Vector3 d = p - explosionPosition;
			float dist = d.magnitude;
			if (kinematic || dist > explosionRadius) return;
			Vector3 dir = (d - Vector3.up * upwardsModifier);
			dir = dir.sqrMagnitude > 1e-8f ? dir.normalized : Vector3.up;
			float k = explosionRadius > 0 ? 1f - dist / explosionRadius : 1f;
			AddForce(dir * (explosionForce * k), mode);
		}

		internal bool IsAwake { get { return awake; } set { awake = value; } }
		internal bool Dynamic { get { return !kinematic; } }
		// A dynamic body whose position is frozen on every axis stands like a static one in a collision.
		internal bool Movable { get { return !kinematic && (constraints & RigidbodyConstraints.FreezePosition) != RigidbodyConstraints.FreezePosition; } }

		internal Vector3 Constrain(Vector3 a, int shift)
		{
			int c = (int)constraints >> shift;
			if ((c & 2) != 0) a.x = 0;
			if ((c & 4) != 0) a.y = 0;
			if ((c & 8) != 0) a.z = 0;
			return a;
		}

		// One sub-step of motion: gravity, drag, constraints, then move and turn the transform.
		internal void Integrate(float h)
		{
			if (useGravity) v += Physics.gravity * h;
			if (drag > 0) v *= Math.Max(0f, 1f - drag * h);
			v = Constrain(v, 0); w = Constrain(w, 3);
			if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
			if (v != Vector3.zero) transform.position += v * h;
			float a = w.magnitude;
			if (a > 1e-6f) transform.rotation = Quaternion.AngleAxis(a * Mathf.Rad2Deg * h, w / a) * transform.rotation;
		}
	}
}
