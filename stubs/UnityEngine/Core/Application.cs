// Stand-in for the Unity engine's Application, PlayerPrefs, Debug, Screen, and Cursor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>During a frame the level loads at the frame's end; from the host, at once. Unknown scenes log an error.</summary>
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			if (Engine.inFrame) Engine.pendingLevel = index;
			else Engine.LoadLevel(index);
		}
		public static void LoadLevel(string name)
		{
			int index = Engine.scenes.FindIndex(s => s.name == name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(index);
		}

		public static void OpenURL(string url) => Host.OpenedURLs.Add(url);
		/// <summary>The frame's end writes a blank file of this name to the temp folder, as Unity writes the capture then.</summary>
		public static void CaptureScreenshot(string filename) => Engine.pendingScreenshot = filename;
	}

	/// <summary>A real store kept in one file (Host.PlayerPrefsPath), written on Save.</summary>
	public static class PlayerPrefs
	{
		internal static string path = Path.Combine(Path.GetTempPath(), "unity-standin-playerprefs-" + Environment.ProcessId + ".txt");
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static bool loaded;

		static Dictionary<string, object> Store { get { if (!loaded) Load(); return store; } }

		internal static void Load()
		{
			loaded = true;
			store.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
				store[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
					: p[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Store)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(value));
			}
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) => Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Store[key] = value;
		public static void SetFloat(string key, float value) => Store[key] = value;
		public static void SetString(string key, string value) => Store[key] = value ?? "";
		public static bool HasKey(string key) => Store.ContainsKey(key);
		public static void DeleteAll() => Store.Clear();
	}

	/// <summary>Log lines go to standard output and Host.Log; drawing does nothing.</summary>
	public static class Debug
	{
		static void Write(string line)
		{
			Console.WriteLine(line);
			Host.Log.Add(line);
		}
		public static void Log(object message) => Write(message?.ToString() ?? "Null");
		public static void LogError(object message) => Write("Error: " + (message?.ToString() ?? "Null"));
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
	}

	/// <summary>Width and height are set by the host (1920x1080 after Host.Reset).</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static bool showCursor { get; set; } = true;
	}

	public enum CursorMode { Auto }

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}
}
