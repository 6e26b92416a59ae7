// The device: what a phone reports to the engine (frames of 1/60 s, touches, keys, pause, network) and
// what it shows after each command.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Device
{
	public const float FrameTime = 1f / 60f;
	static int s_nPrinted;
	// Between pause and resume the app is in the background: it gets no frames.
	static bool s_bPaused;

	/// <summary>
	/// Resets the engine, registers the scenes and loads scene 0, as a player does at launch.
	/// </summary>
	public static string Start(string language)
	{
		Host.Reset();
		s_nPrinted = 0;
		s_bPaused = false;
		// A language the game doesn't name is Unknown to the device.
		Host.Language = Enum.TryParse(language, true, out SystemLanguage known) ? known : SystemLanguage.Unknown;
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frame(FrameTime);
		return Report();
	}

	public static string Command(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(p.Length == 0) return string.Empty;
		switch(p[0]) {
		case "wait": if(!s_bPaused) Host.Run(F(p[1]), FrameTime); break;
		case "tap": Swipe(F(p[1]), F(p[2]), F(p[1]), F(p[2]), 0f); break;
		case "swipe": Swipe(F(p[1]), F(p[2]), F(p[3]), F(p[4]), F(p[5])); break;
		case "key":
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), p[1], true);
			Host.KeyDown(key); Host.Frame(FrameTime);
			Host.KeyUp(key); Host.Frame(FrameTime);
			break;
		case "pause": s_bPaused = true; Host.Pause(true); break;
		case "resume": s_bPaused = false; Host.Pause(false); Host.Frame(FrameTime); break;
		case "offline": Host.Reachability = NetworkReachability.NotReachable; break;
		case "online": Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
		case "screen": break;
		default: return "unknown command: " + p[0] + "\n";
		}
		return Report();
	}

	/// <summary>
	/// A press at the first point, a drag to the second over the given seconds and a release there.
	/// </summary>
	static void Swipe(float x1, float y1, float x2, float y2, float seconds)
	{
		Host.Press(x1 * Screen.width, y1 * Screen.height);
		Host.Frame(FrameTime);
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for(int i = 1; i <= frames; i++) {
			float t = (float)i / frames;
			Host.Drag((x1 + (x2 - x1) * t) * Screen.width, (y1 + (y2 - y1) * t) * Screen.height);
			Host.Frame(FrameTime);
		}
		Host.Release(x2 * Screen.width, y2 * Screen.height);
		Host.Frame(FrameTime);
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The loaded scene, every text the screen shows and the lines logged, alerted, opened or sent since the
	/// last report.
	/// </summary>
	public static string Report()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("[scene ").Append(Application.loadedLevel).Append("]");
		foreach(string text in Host.ScreenTexts()) sb.Append(" | ").Append(text.Replace("\n", " "));
		sb.Append('\n');
		for(; s_nPrinted < Host.Log.Count; s_nPrinted++) sb.Append("  ").Append(Host.Log[s_nPrinted]).Append('\n');
		return sb.ToString();
	}
}
