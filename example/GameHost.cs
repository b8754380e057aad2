// The host's part: starts an edition at its first scene, runs frames, feeds input from commands
// and prints what the engine stand-in logs and what the screens drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Hosting;

namespace Example
{
	public sealed class GameHost
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		public const string Usage = "usage: EDITION [SCENE] [--screen 1280x720] [--language Russian] [--seed N] [--prefs FILE]  (EDITION: classic, v2, localized)";

		readonly Edition edition;
		readonly string firstScene;
		readonly int width = 1280, height = 720, seed = 1;
		readonly string prefs;
		readonly SystemLanguage language = SystemLanguage.English;

		/// <summary>Every line printed since the start.</summary>
		public readonly List<string> Lines = new List<string>();
		/// <summary>Where lines are printed as they happen (the console in the example).</summary>
		public Action<string> Echo;
		public bool Ended { get; private set; }

		public GameHost(params string[] args)
		{
			List<string> rest = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--screen":
						string[] wh = args[++i].Split('x');
						width = int.Parse(wh[0], Inv);
						height = int.Parse(wh[1], Inv);
						break;
					case "--language": language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true); break;
					case "--seed": seed = int.Parse(args[++i], Inv); break;
					case "--prefs": prefs = args[++i]; break;
					default: rest.Add(args[i]); break;
				}
			}
			if (rest.Count == 0) throw new ArgumentException(Usage);
			edition = Edition.Named(rest[0]);
			firstScene = rest.Count > 1 ? rest[1] : edition.First;
		}

		/// <summary>Opens the edition at its first scene (or the one asked for).</summary>
		public GameHost Start()
		{
			Engine.Output = Print;
			Engine.Reset(width, height, seed, prefs);
			Engine.Language = language;
			Engine.SceneExists = edition.Has;
			Engine.LayOutScene = edition.LayOut;
			Engine.LoadScene(firstScene);
			return this;
		}

		void Print(string line)
		{
			Lines.Add(line);
			if (Echo != null) Echo(line);
		}

		/// <summary>Runs commands until quit, the game quits, or the input ends.</summary>
		public void Run(TextReader input)
		{
			string line;
			while (!Ended && (line = input.ReadLine()) != null) Execute(line);
			Stop();
		}

		void Stop()
		{
			if (!Ended) PlayerPrefs.Save();
			Ended = true;
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Ended; i++)
			{
				Engine.Frame();
				if (Engine.QuitRequested)
				{
					Print("host: application quit");
					Ended = true;
				}
			}
		}

		/// <summary>Runs one command line; returns what it printed.</summary>
		public List<string> Execute(string commandLine)
		{
			int start = Lines.Count;
			string[] a = commandLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length > 0 && !Ended)
			{
				try { Command(a, commandLine.Trim()); }
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
				{
					Print("host: bad command '" + commandLine.Trim() + "': " + e.Message);
				}
			}
			return Lines.GetRange(start, Lines.Count - start);
		}

		void Command(string[] a, string line)
		{
			switch (a[0])
			{
				case "wait": Frames((int)Math.Round(float.Parse(a[1], Inv) * 30)); break;
				case "frames": Frames(int.Parse(a[1], Inv)); break;
				case "gui": PrintGui(); break;
				case "click": Click(line.Substring(line.IndexOf(' ') + 1)); break;
				case "tap":
					Engine.PendingClick = new Vector2(float.Parse(a[1], Inv), float.Parse(a[2], Inv));
					Frames(2);
					break;
				case "touch":
					if (a[1] == "off") Input.ClearTouches();
					else Input.SetTouch(new Vector2(float.Parse(a[1], Inv), float.Parse(a[2], Inv)), a.Length > 3 ? (TouchPhase)Enum.Parse(typeof(TouchPhase), a[3], true) : TouchPhase.Stationary);
					break;
				case "key": Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
				case "release": Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
				case "tilt": Input.SetTilt(float.Parse(a[1], Inv)); break;
				case "prefs": PrintPrefs(); break;
				case "objects": PrintObjects(a.Length > 1 ? a[1] : null); break;
				case "place": Place(a); break;
				case "quit": Stop(); break;
				default: Print("host: unknown command '" + a[0] + "'"); break;
			}
		}

		void PrintGui()
		{
			foreach (GuiControl c in Engine.LastGui)
				Print(string.Format(Inv, "gui: {0} \"{1}\" style={2} rect={3}{4}", c.Kind, c.Text.Replace("\n", "\\n"), c.Style, c.Rect,
					c.Angle != 0 ? string.Format(Inv, " angle={0:F0}", c.Angle) : string.Empty));
		}

		/// <summary>
		/// Clicks the centre of the first control drawn last frame whose text or style name is text:
		/// one frame takes the click, one more draws what it led to.
		/// </summary>
		void Click(string text)
		{
			GuiControl c = Engine.LastGui.FirstOrDefault(g => g.Kind != "Box" && (g.Text == text || g.Style == text))
				?? Engine.LastGui.FirstOrDefault(g => g.Text == text || g.Style == text);
			if (c == null)
			{
				Print("host: no control '" + text + "' drawn in the last frame");
				return;
			}
			Engine.PendingClick = c.Rect.center;
			Frames(2);
		}

		void PrintPrefs()
		{
			foreach (KeyValuePair<string, object> kv in Engine.Prefs())
				if (!kv.Key.StartsWith(ObscuredPrefs.Prefix, StringComparison.Ordinal)) Print("prefs: " + kv.Key + " = " + Convert.ToString(kv.Value, Inv));
			foreach (KeyValuePair<string, object> kv in Engine.Prefs())
				if (kv.Key.StartsWith(ObscuredPrefs.Prefix, StringComparison.Ordinal)) Print("obscured: " + kv.Key.Substring(ObscuredPrefs.Prefix.Length) + " = " + Convert.ToString(kv.Value, Inv));
		}

		/// <summary>Active objects at the top of the hierarchy, or every active object with the tag.</summary>
		void PrintObjects(string tag)
		{
			foreach (GameObject go in Engine.Objects().ToArray())
				if (go.activeInHierarchy && (tag == null ? go.transform.parent == null : go.tag == tag))
					Print(string.Format(Inv, "object: {0} tag={1} at {2}", go.name, go.tag, go.transform.position));
		}

		void Place(string[] a)
		{
			GameObject go = GameObject.Find(a[1]);
			if (go == null)
			{
				Print("host: no active object '" + a[1] + "'");
				return;
			}
			go.transform.position = new Vector3(float.Parse(a[2], Inv), float.Parse(a[3], Inv), float.Parse(a[4], Inv));
			if (a.Length > 5)
				go.transform.rotation = Quaternion.Euler(0, float.Parse(a[5], Inv), a.Length > 6 ? float.Parse(a[6], Inv) : 0);
		}

		// ---- for tests

		public bool Printed(string text) { return Lines.Any(l => l.Contains(text)); }
	}
}
