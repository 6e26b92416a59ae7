// Stand-in for Unity's Input and Screen (UnityEngine): the host queues touches and keys, frames apply them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		enum Kind { Move, Press, Release, KeyDown, KeyUp }
		static readonly Queue<(Kind kind, Vector3 pos, KeyCode key)> queue = new Queue<(Kind, Vector3, KeyCode)>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static bool held, down, up;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void Mouse(int kind, float x, float y) { queue.Enqueue(((Kind)kind, new Vector3(x, y, 0), KeyCode.None)); }
		internal static void Key(bool isDown, KeyCode key) { queue.Enqueue((isDown ? Kind.KeyDown : Kind.KeyUp, mousePosition, key)); }

		// Applies queued events up to and including one change of a button or key, so each change has its own frame.
		internal static void BeginFrame()
		{
			down = up = false;
			keysDown.Clear();
			keysUp.Clear();
			while (queue.Count > 0)
			{
				var e = queue.Dequeue();
				switch (e.kind)
				{
					case Kind.Move: mousePosition = e.pos; continue;
					case Kind.Press: mousePosition = e.pos; if (!held) held = down = true; break;
					case Kind.Release: mousePosition = e.pos; if (held) { held = false; up = true; } break;
					case Kind.KeyDown: if (keys.Add(e.key)) keysDown.Add(e.key); break;
					case Kind.KeyUp: if (keys.Remove(e.key)) keysUp.Add(e.key); break;
				}
				break;
			}
		}

		internal static void Reset()
		{
			queue.Clear(); keys.Clear(); keysDown.Clear(); keysUp.Clear();
			held = down = up = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}
}
