// Stand-in for Unity's GUI, Gizmos and Resources (UnityEngine): labels are recorded for the host, gizmos draw nothing.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text) { Host.AddGuiLabel(text); }
	}

	// Editor drawing: there is no editor, so the calls leave no trace.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class Resources
	{
		// Nothing is loaded into memory here, so there is nothing to release.
		public static void UnloadAsset(Object asset) { }
	}
}
