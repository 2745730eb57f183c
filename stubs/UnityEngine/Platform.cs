// Stand-in for Unity's Time, Input, Application, Screen, PlayerPrefs, Resources and Debug
// (not the engine; lets the game's scripts run).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Not smoothed in this stub: it equals deltaTime, unlike Unity, which averages recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			timeD += deltaTime;
		}
		internal static void Reset()
		{
			timeD = 0;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode { Escape = 27, A = 97 }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static bool quitRequested;   // stand-in only: the host stops its loop on it
		public static int targetFrameRate = -1;
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the running platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	// Values live in a file named by Open (stand-in only), one "key value" line each, URL-escaped.
	public static class PlayerPrefs
	{
		static string path;
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				var kv = line.Split(' ');
				if (kv.Length == 2) values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
			}
		}
		static void Set(string key, string value)
		{
			values[key] = value;
			if (path != null) File.WriteAllLines(path, values.Select(kv => Uri.EscapeDataString(kv.Key) + " " + Uri.EscapeDataString(kv.Value)));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return values.TryGetValue(key, out var s) ? s : ""; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			// Only text files under a Resources folder beside the program are found, each as a
			// TextAsset. Unity loads any asset type built into the player's Resources.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
