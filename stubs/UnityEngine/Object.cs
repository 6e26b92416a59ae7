// Stand-in for Unity's Object (UnityEngine): names, null-when-destroyed, Instantiate, Destroy, Find*OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed, dying;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			if (Dead(original)) throw new ArgumentException("Instantiate: there is nothing to copy");
			return Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (Dead(original)) throw new ArgumentException("Instantiate: there is nothing to copy");
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject g) return Copier.Copy(g, null, position, rotation);
			if (original is Component c) return Copier.Copy(c.gameObject, c, position, rotation);
			Object o = (Object)original.MemberwiseClone();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static void Destroy(Object obj, float t = 0f) { if (!Dead(obj)) Runtime.ScheduleDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type) { return Runtime.FindOfType(type, false).ToArray(); }
		public static Object[] FindSceneObjectsOfType(Type type) { return Runtime.FindOfType(type, true).ToArray(); }
		public static Object FindObjectOfType(Type type) { return Runtime.FindOfType(type, false).FirstOrDefault(); }
	}

	// Instantiate's copy: each GameObject and component anew, its public and [SerializeField] fields (engine types'
	// too) copied, references into the copied hierarchy re-pointed at the copies.
	static class Copier
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Copy(GameObject root, Component wanted, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject copy;
			using (Runtime.Defer())
			{
				copy = CopyObject(root, null, map, pairs);
				copy.name = root.name + "(Clone)";
				copy.transform.localPosition = position ?? root.transform.position;
				copy.transform.localRotation = rotation ?? root.transform.rotation;
				foreach (var p in pairs) CopyFields(p.from, p.to, map);
			}
			return wanted == null ? copy : (Object)map[wanted];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name) { tag = src.tag };
			g.activeSelf = src.activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			Transform t = g.transform, s = src.transform;
			t.SetParentRaw(parent);
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in s.children.ToArray()) if (!child.gameObject.destroyed) CopyObject(child.gameObject, t, map, pairs);
			return g;
		}

		static FieldInfo[] FieldsOf(Type type)
		{
			if (cache.TryGetValue(type, out var r)) return r;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(Fields)) if (Serialized(f)) list.Add(f);
			}
			return cache[type] = list.ToArray();
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in FieldsOf(from.GetType()))
			{
				object v = Value(f.GetValue(from), map, 0);
				if (v != Skip) f.SetValue(to, v);
			}
		}

		// Unity's serialization: values, objects and engine classes as they are, arrays and lists anew, [Serializable]
		// game classes deep; anything else (dictionaries, plain classes) is left to the new component's own initializer.
		static object Value(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || depth > 8) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Elem(a.GetValue(i), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Elem(e, map, depth));
				return n;
			}
			if (t.Namespace == "UnityEngine") return v;
			if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t))
			{
				object n = Activator.CreateInstance(t, true);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(Fields))
						if (Serialized(f)) { object x = Value(f.GetValue(v), map, depth + 1); if (x != Skip) f.SetValue(n, x); }
				return n;
			}
			return Skip;
		}

		static object Elem(object e, Dictionary<Object, Object> map, int depth)
		{
			object x = Value(e, map, depth + 1);
			return x == Skip ? null : x;
		}
	}
}
