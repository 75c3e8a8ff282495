// Stand-in for UnityEngine's Application, SystemInfo, PlayerPrefs, Input, Screen, Time, GUI and
// Debug. Input is fed by Host.Pointer and Host.Key; PlayerPrefs lasts in PlayerPrefs.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { English, French, German, Japanese, Korean, Chinese, Spanish, Unknown }

	public static class Application
	{
		public static SystemLanguage systemLanguage = MachineLanguage();
		public static string loadedLevelName = "";
		public static string lastURL;
		internal static string levelToLoad;

		static SystemLanguage MachineLanguage()
		{
			CultureInfo c = CultureInfo.CurrentUICulture;
			while (!c.IsNeutralCulture && c.Parent != c && c.Parent != CultureInfo.InvariantCulture) c = c.Parent;
			SystemLanguage l;
			return Enum.TryParse(c.EnglishName, out l) ? l : SystemLanguage.Unknown;
		}

		// Loaded at the end of the frame.
		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			// Here the URL is only recorded and logged. Unity opens it.
			lastURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem = Environment.OSVersion.ToString();
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, int>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			return values;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			Save();
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool held, wasHeld;
		internal static readonly HashSet<string> keys = new HashSet<string>();

		public static bool GetKey(string name) { return keys.Contains(name); }
		/// <summary>
		/// Only button 0 is ever reported here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
	}

	public static class Screen
	{
		public static int width = 640, height = 960;

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
	}

	public static class GUI
	{
		public static GUISkin skin;

		// True on the frame the pointer is released inside the rect (y counted from the top).
		public static bool Button(Rect position, Texture image)
		{
			Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonUp(0) && position.Contains(p);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing here, unlike Unity, which draws the ray in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
