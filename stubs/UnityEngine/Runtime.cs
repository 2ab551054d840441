// Stand-in for Unity's engine: time, input, application, player prefs and the debug log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time;
		public static float realtimeSinceStartup;

		/// <summary>
		/// Unity measures deltaTime from the last frame, but this stub always returns the fixed
		/// step times timeScale.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool buttonDown, button, buttonUp;

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

		// Fed by the host for the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void Press(Vector3 position) { mousePosition = position; buttonDown = button = true; }
		public static void Release() { button = false; buttonUp = true; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonDown = buttonUp = false;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pendingScene = name; }

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Kept in memory and, where a file is named, in that file: one "Key int|float Value" line each.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 3))
				values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out var v) && v is float f ? f : 0; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }

		/// <summary>
		/// Unity's DeleteAll also erases the stored keys. Here the file keeps its lines, and
		/// because the file name is dropped, later sets stay in memory only.
		/// </summary>
		public static void DeleteAll()
		{
			values.Clear();
			file = null;
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + (p.Value is int ? " int " : " float ") + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}
}
