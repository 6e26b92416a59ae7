// The host's side of the UnityEngine stand-in (not Unity API): scenes, prefabs, frames, device input, what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly string defaultData = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);

		public static event Action Resetting;
		public static List<string> Log { get; } = new List<string>();
		public static bool QuitRequested { get; set; }
		public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage Language { get; set; } = SystemLanguage.English;
		public static string PersistentDataPath { get; set; } = defaultData;

		public static void Output(string line) { Log.Add(line); }

		public static void Reset()
		{
			Runtime.Clear();
			Time.Reset();
			Random.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Application.loadedLevel = -1;
			SetScreen(800, 480);
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Language = SystemLanguage.English;
			PersistentDataPath = defaultData;
			if (Directory.Exists(defaultData)) Directory.Delete(defaultData, true);
			QuitRequested = false;
			Log.Clear();
			Resetting?.Invoke();
		}

		public static void RegisterScene(int index, Action builder) { Runtime.scenes[index] = builder; }

		// A GameObject kept out of the scene, to be copied with Instantiate; it receives no messages.
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		public static void Frame(float dt = 1f / 60f) { Runtime.Frame(dt); }

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (int n = (int)Math.Ceiling(seconds / dt - 1e-3); n > 0; n--) Runtime.Frame(dt);
		}

		public static void Press(float x, float y) { Input.Mouse(1, x, y); }
		public static void Drag(float x, float y) { Input.Mouse(0, x, y); }
		public static void Release(float x, float y) { Input.Mouse(2, x, y); }
		public static void KeyDown(KeyCode key) { Input.Key(true, key); }
		public static void KeyUp(KeyCode key) { Input.Key(false, key); }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour m in Runtime.Behaviours()) if (m.live) Runtime.Call(m, "OnApplicationPause", paused);
		}

		public static void Later(Action action) { Runtime.later.Add(action); }
		public static void AddGuiLabel(string text) { Runtime.guiLabels.Add(text); }

		public static IEnumerable<string> ScreenTexts()
		{
			foreach (TextMesh t in Runtime.FindOfType(typeof(TextMesh), false).ToList())
			{
				// A text scaled to nothing (a panel scaled out) is not on screen.
				Renderer r = t.renderer;
				if ((r == null || r.enabled) && t.transform.lossyScale.sqrMagnitude > 0f) yield return t.text;
			}
			foreach (string s in Runtime.guiLabels.ToList()) yield return s;
		}

		public static GameObject Find(string name)
		{
			return Runtime.objects.FirstOrDefault(g => !g.destroyed && g.InScene && g.name == name);
		}

		// Runs an editor command: the method marked [ContextMenu(item)] on target.
		public static void RunContextMenu(Object target, string item)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.GetCustomAttributes(typeof(ContextMenu), false).Cast<ContextMenu>().Any(c => c.item == item))
					{
						m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
						return;
					}
			throw new ArgumentException("No [ContextMenu(\"" + item + "\")] on " + target.GetType().Name);
		}
	}
}
