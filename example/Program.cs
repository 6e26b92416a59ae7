// The start: the host's part of a Unity player. Registers the six scenes, loads scene 0, runs frames and
// turns the typed commands of each line into what a device reports.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string language = "English";
		for(int i = 0; i < args.Length - 1; i++)
			if(args[i] == "--language") language = args[i + 1];
		Console.Write(Device.Start(language));
		string line;
		while(!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			if(line.Trim() == "quit") break;
			Console.Write(Device.Command(line));
		}
		return 0;
	}
}
