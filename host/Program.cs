// The start: builds the main scene (Scene.cs), then steps frames and runs typed commands, one per line.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		// '--data DIR' picks the save folder; otherwise it is Data beside the executable.
		string data = args.Length > 1 && args[0] == "--data" ? args[1] : Path.Combine(AppContext.BaseDirectory, "Data");
		Scene.Load(data);
		Console.WriteLine("Main scene loaded; saves in " + Application.persistentDataPath + ". Type 'help' for the commands.");
		var commands = new Commands(Console.Out);
		string line;
		// The loop ends at the end of input, on quit, or once the game has quit.
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			if (!commands.Run(line)) break;
		}
		if (Application.quitting) Console.WriteLine("Application.Quit: the game has ended.");
		return 0;
	}
}
