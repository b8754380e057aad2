// Stand-in for UnityEngine's runtime statics: Time, Screen, Random, Debug, Application,
// PlayerPrefs (kept in a file the host names), QualitySettings and RenderSettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public enum LightShadows { None, Hard, Soft }

	public static class Time
	{
		static float frameDelta;
		static float scaledTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta * timeScale; } }

		internal static void Reset() { frameDelta = 0; scaledTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
		internal static void BeginFrame(float dt) { frameDelta = dt; frameCount++; }
		internal static void EndFrame() { scaledTime += frameDelta * timeScale; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720 unless code assigns them; in Unity they are read-only and
		/// report the real screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Random
	{
		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : Engine.random.Next(min, max); }
		/// <summary>max is included.</summary>
		public static float Range(float min, float max) { return min + (float)Engine.random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("log: " + Convert.ToString(message, CultureInfo.InvariantCulture)); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }

		/// <summary>Loads at the end of the frame; everything not kept with DontDestroyOnLoad goes.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(name, op);
			return op;
		}

		public static void Quit() { Engine.Quit(); }
	}

	public static class QualitySettings
	{
		internal static int level;
		/// <summary>
		/// Only the index is kept and applyExpensiveChanges is ignored; nothing else changes,
		/// whereas Unity applies that level's settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Color fogColor;
		public static Material skybox;
		internal static void Reset() { ambientLight = new Color(0.2f, 0.2f, 0.2f); fogColor = new Color(0.5f, 0.5f, 0.5f); skybox = null; }
	}

	/// <summary>Settings kept in a plain text file: one "kind key value" line each, tab-separated.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[0] == "i") values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[1]] = p[2];
			}
		}

		internal static IEnumerable<KeyValuePair<string, object>> All() { return values; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(kind + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}
	}
}
