// The game's start (Unity's part): loads the scene, then reads commands (see Commands.cs), one a line, from
// the file named on the command line or else from standard input, running frames between them, until the
// input ends or the game quits (Application.Quit).
//   dotnet run --project host -- [--prefs FILE] [SCRIPT]     PlayerPrefs live in FILE (default prefs.txt here).
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string prefs = "prefs.txt", script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else script = args[i];
		}
		Scene.Load(Path.GetFullPath(prefs));
		var commands = new Commands(Console.Out);
		using (TextReader input = script != null ? File.OpenText(script) : Console.In)
		{
			string line;
			while (!Application.quitRequested && (line = input.ReadLine()) != null) commands.Run(line);
		}
		if (Application.quitRequested) Console.WriteLine("quit");
		return 0;
	}
}
