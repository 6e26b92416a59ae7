// Stand-in for Unity's Application (UnityEngine): levels, URLs, quitting and device facts from the Host.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;

		public static void LoadLevel(int index) { Runtime.pendingLevel = index; }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return Runtime.pendingOp = new AsyncOperation();
		}

		/// <summary>
		/// Unlike Unity, which opens the page and closes the player, OpenURL and Quit here only
		/// print, and Quit also sets Host.QuitRequested.
		/// </summary>
		public static void OpenURL(string url) { Host.Output("OpenURL " + url); }
		public static void Quit() { Host.Output("Quit"); Host.QuitRequested = true; }
		public static NetworkReachability internetReachability { get { return Host.Reachability; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.PersistentDataPath); return Host.PersistentDataPath; } }
	}
}
