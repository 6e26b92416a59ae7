// Stand-in for Unity's script attributes (UnityEngine): ContextMenu, RequireComponent, AddComponentMenu, HideInInspector, SerializeField.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		internal readonly string item;
		public ContextMenu(string item) { this.item = item; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		// The components AddComponent adds first when the object has none of that type.
		internal readonly Type[] needed;
		public RequireComponent(Type type) { needed = new[] { type }; }
		public RequireComponent(Type first, Type second) { needed = new[] { first, second }; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string path) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
