// The start: builds the game's scene, loads it and runs it, turning typed commands into the
// player's input. Usage: dotnet run --project example [-- SEED]
using System;
using UnityEngine;

public static class Program
{
	public const string PrefsFile = "playerprefs.prefs";

	public static int Main(string[] args)
	{
		int seed = args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount;
		GameScene.Load(PrefsFile, seed);
		Engine.Step();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		return 0;
	}
}
