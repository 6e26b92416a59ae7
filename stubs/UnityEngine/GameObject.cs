// Stand-in for Unity's GameObject (UnityEngine): tag, activity, components, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool born, prefab, keep;
		bool self = true;
		readonly Transform tr;

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Runtime.Register(this);
		}

		public string tag = "";
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return self; } internal set { self = value; } }
		public bool activeInHierarchy { get { return self && !dying && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal bool InScene { get { return !tr.root.gameObject.prefab; } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Runtime.RefreshTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in tr.Subtree()) t.gameObject.self = state;
			Runtime.RefreshTree(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in rc.needed)
					if (!need.IsAbstract && GetComponent(need) == null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Runtime.Refresh(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			foreach (Transform t in tr.Subtree())
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(type) is Component c) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return tr.Subtree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (Runtime.Send(this, methodName, value) == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("Nothing on " + name + " takes the message " + methodName);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			int n = 0;
			foreach (Transform t in tr.Subtree()) n += Runtime.Send(t.gameObject, methodName, null);
			if (n == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("Nothing in " + name + " or below takes the message " + methodName);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}
}
