using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Loads the host's scene in a fresh data folder and drives it with the host's typed commands.</summary>
public abstract class Play : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own random folder. Dispose
	/// deletes it.
	/// </summary>
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter output = new StringWriter();
	readonly Commands commands;

	protected Play()
	{
		Scene.Load(data);
		// Seeded after the load, so a test that never sends a "seed" command still replays the
		// same way.
		UnityEngine.Random.InitState(1);
		commands = new Commands(output);
	}

	/// <summary>Runs typed commands, as a player would type them into the host.</summary>
	protected string Do(params string[] lines)
	{
		foreach (string line in lines) commands.Run(line);
		// This returns everything printed since the scene loaded, not only the output of these
		// lines.
		return output.ToString();
	}

	protected static T Get<T>(string obj) where T : Component { return Commands.Find(obj).GetComponent<T>(); }

	protected static GameObject Boy { get { return Commands.Find("Boy"); } }
	protected static VitalManager Vitals { get { return Get<VitalManager>("Boy"); } }
	protected static WeaponSword Sword { get { return Get<WeaponSword>("Boy/SwordCone"); } }
	protected static GameStats Stats { get { return Get<GameStats>("StatsCanvas"); } }
	protected static string[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag).Select(g => g.name).ToArray(); }

	/// <summary>Steps frame by frame until done, for at most that many game seconds.</summary>
	protected static bool WaitFor(Func<bool> done, float seconds)
	{
		// At most seconds × FrameRate frames are stepped, and done is checked before each one.
		// With 0 seconds nothing is stepped.
		for (int i = 0; i < seconds * World.FrameRate && !done(); i++) World.Step();
		// Checked once more, so a condition met on the last stepped frame still counts.
		return done();
	}

	/// <summary>A point as the click and point commands take it.</summary>
	protected static string XZ(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.x, p.z); }

	/// <summary>Staging: puts the boy on that spot, standing.</summary>
	protected void Stand(Vector3 p)
	{
		string at = string.Format(CultureInfo.InvariantCulture, "{0},0,{1}", p.x, p.z);
		// The path target is set as well as the position. Otherwise the path would keep walking
		// him toward his old target.
		Do("set Boy Transform position " + at, "set Boy PlayerPath target " + at);
	}

	/// <summary>
	/// This is the distance on the ground plane. Height is ignored.
	/// </summary>
	protected static float Flat(Vector3 a, Vector3 b) { a.y = b.y = 0; return Vector3.Distance(a, b); }

	protected static void NoErrors() { Assert.Empty(World.Errors.Select(e => e.ToString())); }

	public void Dispose()
	{
		// Any error the game logged fails the test, even when every assert passed. It runs before
		// the folder is deleted.
		NoErrors();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
