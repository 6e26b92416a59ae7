// Stand-in for Unity's engine loop (UnityEngine internals): objects, messages, frames, invokes, coroutines, destroys, loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Runtime
	{
		internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal double at; internal float rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<Action> later = new List<Action>();
		internal static readonly List<string> guiLabels = new List<string>();
		static readonly List<GameObject> newborn = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingOp;
		static int deferDepth;
		static double accumulator;

		internal static void Clear()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); invokes.Clear(); scenes.Clear(); later.Clear(); guiLabels.Clear();
			newborn.Clear(); coroutines.Clear(); destroys.Clear();
			pendingLevel = -1; pendingOp = null; deferDepth = 0; accumulator = 0;
		}

		// Objects made while a deferral is open (scene builder, Instantiate) get Awake/OnEnable when it closes.
		sealed class Deferral : IDisposable { public void Dispose() { if (--deferDepth == 0) Release(); } }
		internal static IDisposable Defer() { deferDepth++; return new Deferral(); }

		internal static void Register(GameObject g)
		{
			objects.Add(g);
			g.born = deferDepth == 0;
			if (!g.born) newborn.Add(g);
		}

		static void Release()
		{
			GameObject[] list = newborn.ToArray();
			newborn.Clear();
			foreach (GameObject g in list) g.born = true;
			foreach (GameObject g in list) foreach (Component c in g.components.ToArray()) Refresh(c);
		}

		static bool Alive(Component c)
		{
			GameObject g = c.go;
			return !c.destroyed && !c.dying && !g.destroyed && g.activeInHierarchy && g.InScene;
		}

		// Brings a component's Awake / OnEnable / OnDisable up to date with its object's state.
		internal static void Refresh(Component c)
		{
			if (c.go == null || !c.go.born) return;
			bool alive = Alive(c);
			if (alive && !c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				alive = Alive(c);
			}
			bool on = alive && (!(c is Behaviour b) || b.enabled);
			if (on != c.live)
			{
				c.live = on;
				Call(c, on ? "OnEnable" : "OnDisable");
			}
			if (!alive && c is MonoBehaviour m) StopCoroutines(m);
		}

		internal static void RefreshTree(GameObject g)
		{
			foreach (Transform t in g.transform.Subtree())
				foreach (Component c in t.gameObject.components.ToArray()) Refresh(c);
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] r)) return r;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}

		// Calls a message method by name (any visibility, base types too); false when the type has none.
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)
				&& (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) ?? ms[0];
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				// Here any message that returns an IEnumerator runs as a coroutine, including
				// Awake and Update, which Unity does not allow to act as coroutines.
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); }
			return true;
		}

		internal static void Report(Exception e)
		{
			Host.Output("Error: " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

		internal static int Send(GameObject g, string name, object arg)
		{
			if (g.destroyed || !g.activeInHierarchy) return 0;
			int n = 0;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Call(c, name, arg)) n++;
			return n;
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components) if (c.live && c is MonoBehaviour m) list.Add(m);
			return list;
		}

		static void Each(string name)
		{
			foreach (MonoBehaviour m in Behaviours()) if (m.live && m.started) Call(m, name);
		}

		internal static IEnumerable<Object> FindOfType(Type type, bool includeInactive)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed || !g.InScene || !(includeInactive || g.activeInHierarchy)) continue;
				if (type == typeof(GameObject)) yield return g;
				else foreach (Component c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void Frame(float dt)
		{
			Input.BeginFrame();
			Time.Advance(dt);
			Action[] now = later.ToArray();
			later.Clear();
			foreach (Action a in now) Guard(a);
			if (Time.fixedDeltaTime > 0)
			{
				accumulator += Time.deltaTime;
				// At most 50 fixed steps run per frame, and any time left over stays in the
				// accumulator; Unity limits catch-up with Time.maximumDeltaTime instead.
				for (int n = 0; accumulator >= Time.fixedDeltaTime - 1e-5 && n < 50; n++)
				{
					accumulator -= Time.fixedDeltaTime;
					Time.inFixed = true;
					try { Each("FixedUpdate"); Guard(() => Physics.Step(Time.fixedDeltaTime)); }
					finally { Time.inFixed = false; }
				}
			}
			Starts();
			Each("Update");
			Invokes();
			Coroutines(false);
			Each("LateUpdate");
			guiLabels.Clear();
			// OnGUI runs once per frame here; Unity calls it several times per frame, once for
			// each GUI event such as layout and repaint.
			Each("OnGUI");
			Coroutines(true);
			Destroys();
			if (pendingLevel >= 0) Load();
		}

		static void Starts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> todo = Behaviours().FindAll(m => !m.started);
				if (todo.Count == 0) return;
				foreach (MonoBehaviour m in todo)
					if (m.live && !m.started) { m.started = true; Call(m, "Start"); }
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.timeExact + delay, rate = rate });
		}

		static void Invokes()
		{
			foreach (Invocation i in invokes.Where(i => i.at <= Time.timeExact).OrderBy(i => i.at).ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				if (!Call(i.owner, i.method))
					Debug.LogError("Invoke: " + i.owner.GetType().Name + " has no method " + i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
		}

		static void Step(Coroutine co)
		{
			try { co.done = !co.routine.MoveNext(); }
			catch (Exception e) { Report(e); co.done = true; }
			if (co.done) return;
			co.wait = co.routine.Current;
			co.frame = Time.frameCount;
			if (co.wait is WaitForSeconds w) co.until = Time.timeExact + w.seconds;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || co.frame >= Time.frameCount) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.timeExact >= co.until - 1e-6;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}

		static void Coroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				MonoBehaviour o = co.owner;
				if (o.destroyed || o.dying || !o.go.activeInHierarchy) co.done = true;
				else if (Ready(co, endOfFrame)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void ScheduleDestroy(Object o, float delay) { destroys.Add((o, Time.timeExact + delay)); }

		static void Destroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var due = new List<Object>();
				destroys.RemoveAll(d => { if (d.at > Time.timeExact) return false; due.Add(d.obj); return true; });
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		// OnDisable for every component, then OnDestroy (where Awake ran), then gone; a GameObject with its children.
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> all = g.transform.Subtree().Select(t => t.gameObject).ToList();
				foreach (GameObject x in all) x.dying = true;
				foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) Refresh(c);
				foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) Finish(c);
				g.transform.SetParentRaw(null);
				foreach (GameObject x in all) x.destroyed = true;
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Component c)
			{
				// Destroying a Transform does nothing here; Unity logs an error that a Transform
				// cannot be destroyed.
				if (c is Transform) return;
				c.dying = true;
				Refresh(c);
				Finish(c);
				c.go.components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else o.destroyed = true;
		}

		static void Finish(Component c)
		{
			if (c.awoken) Call(c, "OnDestroy");
			if (c is MonoBehaviour m)
			{
				StopCoroutines(m);
				invokes.RemoveAll(i => i.owner == (object)m);
			}
			c.destroyed = true;
		}

		// A level load: every scene object not kept goes, the builder makes the new scene, then Awake/OnEnable.
		static void Load()
		{
			int level = pendingLevel;
			AsyncOperation op = pendingOp;
			pendingLevel = -1;
			pendingOp = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.prefab && !g.keep) DestroyNow(g);
			Application.loadedLevel = level;
			if (scenes.TryGetValue(level, out Action builder)) using (Defer()) Guard(builder);
			else Debug.LogError("Level " + level + " is not registered");
			if (op != null) op.isDone = true;
		}
	}
}
