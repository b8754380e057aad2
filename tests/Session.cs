using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>The example host started as the console starts it, with a prefs file of its own.</summary>
sealed class Session : IDisposable
{
	public readonly string PrefsFile = Path.GetTempFileName();
	public GameHost Host;

	/// <summary>Saved settings to start from, as "key=value" pairs; a whole number is saved as an int.</summary>
	public Session Saved(params string[] pairs)
	{
		int n;
		File.WriteAllLines(PrefsFile, pairs.Select(p => (int.TryParse(p.Split('=')[1], out n) ? "i\t" : "s\t") + p.Replace("=", "\t")));
		return this;
	}

	public Session Start(params string[] args)
	{
		Host = new GameHost(args.Concat(new[] { "--prefs", PrefsFile }).ToArray()).Start();
		return this;
	}

	public Session Do(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
		return this;
	}

	/// <summary>Classic or v2 from the first scene, past the first-run gift, into a level.</summary>
	public Session Level(string edition, string mode, string map)
	{
		return Start(edition).Do("frames 3", "click OK", "click Start Game", "click " + mode, "click " + map, "frames 3");
	}

	public bool Printed(string text) { return Host.Printed(text); }

	public void NoExceptions()
	{
		Assert.DoesNotContain(Host.Lines, l => l.StartsWith("exception:"));
	}

	public string Gui { get { return string.Join("\n", Host.Execute("gui")); } }

	public void Dispose() { File.Delete(PrefsFile); }

	public static GameObject Car { get { return GameObject.FindGameObjectWithTag("car"); } }
}
