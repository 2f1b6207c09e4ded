using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Loads the host's scene in a fresh data folder and drives it with the host's typed commands.</summary>
public abstract class Play : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();
	readonly Commands commands;

	protected Play()
	{
		Scene.Load(data);
		UnityEngine.Random.InitState(1);
		commands = new Commands(output);
	}

	/// <summary>Runs typed commands, as a player would type them into the host.</summary>
	protected string Do(params string[] lines)
	{
		foreach (string line in lines) commands.Run(line);
		return output.ToString();
	}

	protected static T Get<T>(string obj) where T : Component { return Commands.Find(obj).GetComponent<T>(); }

	protected static void NoErrors() { Assert.Empty(World.Errors.Select(e => e.ToString())); }

	public void Dispose()
	{
		NoErrors();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
