// Stand-in for Unity's Rigidbody, ForceMode and RigidbodyConstraints (UnityEngine): a plain body that Physics.Step moves.
namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		[SerializeField] bool kinematic;
		Vector3 v, w;
		bool awake;	// a body never moved, pushed or hit sleeps: gravity leaves it where the scene put it

		public Vector3 velocity { get { return v; } set { v = value; if (value != Vector3.zero) awake = true; } }
		public Vector3 angularVelocity { get { return w; } set { w = value; if (value != Vector3.zero) awake = true; } }
		public bool isKinematic { get { return kinematic; } set { if (kinematic && !value) awake = true; kinematic = value; } }

		// Every body weighs 1. A force acts for one fixed step; an impulse changes the velocity at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (kinematic) return;
			v += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime; awake = true;
		}

		// A torque acts for one fixed step on a unit inertia.
		public void AddTorque(Vector3 torque)
		{
			if (kinematic) return;
			w += torque * Time.fixedDeltaTime; awake = true;
		}

		// A force pushing away from centre, falling off linearly to nothing at radius; lift lowers the centre
		// by that much, so the push also raises.
		public void AddExplosionForce(float strength, Vector3 centre, float radius, float lift)
		{
			Collider c = GetComponent<Collider>();
			Vector3 p = c != null ? c.bounds.center : transform.position;
			Vector3 d = p - centre;
			float dist = d.magnitude;
			if (kinematic || dist > radius) return;
			Vector3 dir = (d - Vector3.up * lift);
			dir = dir.sqrMagnitude > 1e-8f ? dir.normalized : Vector3.up;
			float k = radius > 0 ? 1f - dist / radius : 1f;
			AddForce(dir * (strength * k));
		}

		internal bool IsAwake { get { return awake; } set { awake = value; } }
		internal bool Dynamic { get { return !kinematic; } }
		// A dynamic body frozen in place stands like a static one in a collision.
		internal bool Movable { get { return !kinematic && constraints != RigidbodyConstraints.FreezeAll; } }

		internal Vector3 Constrain(Vector3 a) { return constraints == RigidbodyConstraints.FreezeAll ? Vector3.zero : a; }

		// One sub-step of motion: gravity, constraints, then move and turn the transform.
		internal void Integrate(float h)
		{
			v += Physics.gravity * h;
			v = Constrain(v); w = Constrain(w);
			if (v != Vector3.zero) transform.position += v * h;
			float a = w.magnitude;
			if (a > 1e-6f) transform.rotation = Quaternion.AngleAxis(a * Mathf.Rad2Deg * h, w / a) * transform.rotation;
		}
	}
}
