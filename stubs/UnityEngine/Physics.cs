// Stand-in for Unity's Physics (UnityEngine): gravity, OverlapSphere and the plain simulation the runtime runs each fixed step.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>
		/// Every contact uses these fixed restitution and friction values, unlike Unity, which
		/// takes them from the colliders' physic materials.
		/// </summary>
		const float MaxMove = 0.2f, Skin = 0.01f, Restitution = 0.3f, Friction = 0.4f;

		class Entry { public Collider col; public Rigidbody rb; public Shape s; }
		class Pair { public Collider a, b; public Rigidbody ra, rb; public bool trigger; }
		struct Enter { public Pair pair; public Vector3 p, va, vb; }

		// Unordered pairs of colliders, by reference.
		sealed class PairKey : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) x, (Collider, Collider) y)
			{
				return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2) || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
			}
			public int GetHashCode((Collider, Collider) k) { return RuntimeHelpers.GetHashCode(k.Item1) ^ RuntimeHelpers.GetHashCode(k.Item2); }
		}

		static Dictionary<(Collider, Collider), Pair> touching = new Dictionary<(Collider, Collider), Pair>(new PairKey());

		static Physics() { Host.Resetting += () => { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }; }

		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).Live) list.Add((Collider)o);
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var q = new Shape { sphere = true, c = position, r = radius, e = new Vector3(radius, radius, radius) };
			Vector3 n, p;
			return LiveColliders().FindAll(c => Shape.Test(q, c.GetShape(), out n, out p) >= 0).ToArray();
		}

		// One fixed step: move the awake bodies in sub-steps of at most MaxMove, resolve contacts after each,
		// then raise the trigger exits and the trigger/collision enters of the step.
		internal static void Step(float dt)
		{
			var cols = LiveColliders().ConvertAll(c => new Entry { col = c, rb = c.attachedRigidbody });
			var bodies = new List<Rigidbody>();
			float fastest = 0;
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				var b = (Rigidbody)o;
				if (b == null || !b.Dynamic || !b.gameObject.activeInHierarchy) continue;
				bodies.Add(b);
				if (b.IsAwake) fastest = Math.Max(fastest, (b.velocity + gravity * dt).magnitude);
			}
			int steps = Math.Min(64, Math.Max(1, (int)Math.Ceiling(fastest * dt / MaxMove)));
			float h = dt / steps;
			var now = new Dictionary<(Collider, Collider), Pair>(new PairKey());
			var enters = new List<Enter>();
			for (int k = 0; k < steps; k++)
			{
				// Only awake bodies move, so a dynamic body that was never pushed, hit or given a
				// velocity stays put under gravity, unlike Unity, where a new rigidbody starts
				// falling at once.
				foreach (Rigidbody b in bodies) if (b.IsAwake && b.Dynamic) b.Integrate(h);
				foreach (Entry e in cols) e.s = e.col.GetShape();
				for (int i = 0; i < cols.Count; i++)
					for (int j = i + 1; j < cols.Count; j++)
					{
						Entry a = cols[i], b = cols[j];
						if (a.rb == null && b.rb == null || ReferenceEquals(a.rb, b.rb)) continue;
						bool trig = a.col.isTrigger || b.col.isTrigger, dynA = a.rb != null && a.rb.Dynamic, dynB = b.rb != null && b.rb.Dynamic;
						if (!trig && !dynA && !dynB) continue;	// kinematic or static against static: no collision, as in Unity
						Vector3 d = b.s.c - a.s.c, ext = a.s.e + b.s.e;
						if (Math.Abs(d.x) > ext.x + Skin || Math.Abs(d.y) > ext.y + Skin || Math.Abs(d.z) > ext.z + Skin) continue;
						Vector3 n, p;
						float depth = Shape.Test(a.s, b.s, out n, out p);
						var key = (a.col, b.col);
						if (!trig && depth > -Skin) { WakeBy(a.rb, b.rb); WakeBy(b.rb, a.rb); }
						bool was = touching.ContainsKey(key) || now.ContainsKey(key);
						if (!(depth > 0 || was && depth > -Skin)) continue;
						if (!now.ContainsKey(key))
						{
							var pair = now[key] = touching.TryGetValue(key, out Pair old) ? old : new Pair { a = a.col, b = b.col, ra = a.rb, rb = b.rb, trigger = trig };
							if (old == null) enters.Add(new Enter { pair = pair, p = p, va = Vel(a.rb), vb = Vel(b.rb) });
						}
						if (!trig && depth > 0) Resolve(a, b, n, depth, cols);
					}
			}
			var exits = new List<Pair>();
			// Only trigger pairs raise an exit, and no stay messages are sent at all; Unity also
			// sends OnCollisionExit, OnCollisionStay and OnTriggerStay.
			foreach (var kv in touching) if (!now.ContainsKey(kv.Key) && kv.Value.trigger) exits.Add(kv.Value);
			touching = now;
			foreach (Pair x in exits)
			{
				Send(x.a, x.ra, "OnTriggerExit", x.b);
				Send(x.b, x.rb, "OnTriggerExit", x.a);
			}
			foreach (Enter en in enters)
			{
				Pair x = en.pair;
				if (x.trigger)
				{
					Send(x.a, x.ra, "OnTriggerEnter", x.b);
					Send(x.b, x.rb, "OnTriggerEnter", x.a);
					continue;
				}
				// Each collision carries a single contact point, where Unity may report several
				// for one touch.
				Send(x.a, x.ra, "OnCollisionEnter", new Collision { collider = x.b, rigidbody = x.rb, relativeVelocity = en.vb - en.va,
					contacts = new[] { new ContactPoint { point = en.p } } });
				Send(x.b, x.rb, "OnCollisionEnter", new Collision { collider = x.a, rigidbody = x.ra, relativeVelocity = en.va - en.vb,
					contacts = new[] { new ContactPoint { point = en.p } } });
			}
		}

		static Vector3 Vel(Rigidbody b) { return b != null ? b.velocity : Vector3.zero; }

		// A sleeping dynamic body touched by a moving one wakes.
		static void WakeBy(Rigidbody sleeper, Rigidbody mover)
		{
			if (sleeper != null && sleeper.Dynamic && !sleeper.IsAwake && mover != null && mover.IsAwake && mover.velocity != Vector3.zero) sleeper.IsAwake = true;
		}

		// Two movable bodies swap their velocities along n (equal masses, elastic); one movable body against
		// a fixed one bounces with Restitution and loses sliding speed to Friction. Each movable body is pushed out of the overlap.
		static void Resolve(Entry a, Entry b, Vector3 n, float depth, List<Entry> cols)
		{
			bool ma = a.rb != null && a.rb.Movable && a.rb.IsAwake, mb = b.rb != null && b.rb.Movable && b.rb.IsAwake;
			if (ma && mb)
			{
				float va = Vector3.Dot(a.rb.velocity, n), vb = Vector3.Dot(b.rb.velocity, n);
				if (vb < va) { a.rb.velocity += n * (vb - va); b.rb.velocity += n * (va - vb); }
				Push(a, n * (-depth * 0.5f), cols);
				Push(b, n * (depth * 0.5f), cols);
			}
			else if (ma || mb)
			{
				Entry m = ma ? a : b;
				Vector3 nm = ma ? -n : n;	// from the fixed side into the moving one
				float vn = Vector3.Dot(m.rb.velocity, nm);
				if (vn < 0)
				{
					Vector3 v = m.rb.velocity, vt = v - nm * vn;
					float t = vt.magnitude, j = -(1 + Restitution) * vn;
					m.rb.velocity = nm * (-Restitution * vn) + (t > Friction * j ? vt * (1 - Friction * j / t) : Vector3.zero);
				}
				Push(m, nm * depth, cols);
			}
		}

		static void Push(Entry m, Vector3 delta, List<Entry> cols)
		{
			delta = m.rb.Constrain(delta);
			m.rb.transform.position += delta;
			foreach (Entry e in cols) if (ReferenceEquals(e.rb, m.rb)) e.s.c += delta;
		}

		// To the collider's object and, when the rigidbody sits on another object, to that one too.
		static void Send(Collider self, Rigidbody body, string message, object arg)
		{
			if (self == null || !self.gameObject.activeInHierarchy) return;
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
