// Stand-in for the SmartLocalization plug-in's LanguageManager: reads the game's own language
// tables (plain key=value files, one per language code, shipped beside the game in Languages/).
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	/// <summary>Only named by the scripts' fields; never filled.</summary>
	public class SmartCultureInfo
	{
	}

	public class LanguageManager
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>Folder of the tables; the game's build copies them to Languages/ beside it.</summary>
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Languages");

		public static LanguageManager Instance
		{
			get { return instance ?? (instance = new LanguageManager()); }
		}

		public void ChangeLanguage(string languageCode)
		{
			texts.Clear();
			foreach (string line in File.ReadAllLines(Path.Combine(Folder, languageCode + ".txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}

		/// <summary>The text under key in the current language, or null when the table lacks it.</summary>
		public string GetTextValue(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}
}
