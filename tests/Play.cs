using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the README does, on a save of its own, and types commands into it. The game's
/// static singletons are made anew first, as a new start of the program makes them.
/// </summary>
public sealed class Play : IDisposable
{
	static readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly string prefs;

	public Play(string prefsFile = null)
	{
		prefs = prefsFile ?? Path.GetTempFileName();
		if (prefsFile == null) File.WriteAllText(prefs, "");
		PlayerPrefs.path = prefs;
		foreach (Type type in new[] { typeof(Tracker), typeof(MemoryManager), typeof(Configuration), typeof(ScenesManager), typeof(SocialManager), typeof(Level) })
			Activator.CreateInstance(type, true);
		Input.acceleration = Vector3.zero;
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.SetKey(key, false);
		typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(0));
		TutorialManager.tutoPaused = TutorialManager.acelerated = TutorialManager.breaked = false;
		Console.SetOut(output);
		Program.Start();
	}

	/// <summary>A save file holding these prefs, one "type key value" a line.</summary>
	public static string Save(string prefs)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, prefs.Replace(' ', '\t') + "\n");
		return path;
	}

	/// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
	public string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) Program.Run(command);
		return output.GetStringBuilder().ToString(start, output.GetStringBuilder().Length - start);
	}

	/// <summary>Holds the device upright and presses the main Enter key: the run starts at its cruise speed.</summary>
	public void Go() { Run("tilt 0 0 -0.5", "key Return on", "frames 2", "key Return off"); }

	public string Printed { get { return output.ToString(); } }

	/// <summary>The analytics events printed so far (of this name, if one is given), each as its name, "user=ID" and its values.</summary>
	public List<string[]> Events(string name = null)
	{
		return Printed.Split('\n').Where(l => l.StartsWith("analytics: ")).Select(l => l.Substring(11).Split(' ')).Where(e => name == null || e[0] == name).ToList();
	}

	public void Dispose()
	{
		Application.Quit();
		Console.SetOut(console);
	}
}
