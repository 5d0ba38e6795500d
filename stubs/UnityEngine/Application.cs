// Stand-in for the Unity engine: Application, Screen, Time and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Hungarian, Unknown
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void LoadLevel(int index) { Engine.levelToLoad = Engine.scenes[index].name; }
		public static void Quit() { Engine.quit = true; }

		// From the operating system's UI culture; the invariant culture gives Unknown.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "zh")
					return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				string word = c.EnglishName.Split(' ', '(')[0];
				return Enum.TryParse(word, out SystemLanguage language) && c.Name != "" ? language : SystemLanguage.Unknown;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 800 by 480, whereas Unity reports the real window or display
		/// size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Time
	{
		/// <summary>
		/// Each frame is a fixed 0.02 seconds, unlike Unity's measured frame time, so time is
		/// frameCount times 0.02: frame 50 is second 1.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frameCount * deltaTime; } }
	}

	// Saved progress, kept in a text file of key=value lines that the host names.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		private static string path;

		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (!File.Exists(path)) return;
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
				}
			}
		}

		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		/// <summary>
		/// Every SetInt rewrites the whole file, whereas Unity keeps values in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		private static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}
	}
}
