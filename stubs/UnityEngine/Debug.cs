// Stand-in for Unity's Debug (UnityEngine): every line goes to Host.Output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.Output(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Output("Error: " + message); }
	}
}
