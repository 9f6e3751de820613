// Stand-in for the engine's time, input, screen, application, saved preferences and log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float frameLength = 1f / 60f;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance()
		{
			// deltaTime is always a sixtieth of a second times timeScale, advanced only when the
			// host calls Advance, unlike Unity, where it is the measured time of the last frame.
			deltaTime = frameLength * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frameLength;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>Input that the host sets: axes, buttons (down for one frame), the mouse, touches and the tilt.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly HashSet<string> buttonsUp = new HashSet<string>();
		static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static readonly List<Touch> touches = new List<Touch>();

		public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0; }
		public static bool GetButtonDown(string button) { return buttonsDown.Contains(button); }
		public static bool GetButtonUp(string button) { return buttonsUp.Contains(button); }
		/// <summary>
		/// Only button 0 is tracked here, so any other mouse button always gives false, unlike
		/// Unity, which reports each button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		public static void SetButton(string button, bool down) { (down ? buttonsDown : buttonsUp).Add(button); }
		public static void SetMouseButton(bool down) { if (down) mouseDown = true; else mouseUp = true; }
		internal static void EndFrame() { buttonsDown.Clear(); buttonsUp.Clear(); mouseDown = mouseUp = false; }
		internal static void Reset() { EndFrame(); axes.Clear(); touches.Clear(); mousePosition = acceleration = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, IPhonePlayer, Android, WP8Player }

	public static class Application
	{
		/// <summary>
		/// The platform is fixed at LinuxPlayer and isMobilePlatform at false, unlike Unity, which
		/// reports the device the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isMobilePlatform { get { return false; } }
		public static int targetFrameRate = -1;
		public static int loadedLevel { get { return Engine.sceneIndex; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { LoadLevel(Engine.sceneOrder[index]); }
		/// <summary>
		/// The address is only written to the console, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>Saved preferences, in memory; the host may name a file to load them from and save them to.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool dirty;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int fallback) { return values.TryGetValue(key, out object v) && v is int i ? i : fallback; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float fallback) { return values.TryGetValue(key, out object v) && v is float f ? f : fallback; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string fallback) { return values.TryGetValue(key, out object v) && v is string s ? s : fallback; }
		public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { values[key] = value; dirty = true; }
		public static void SetString(string key, string value) { values[key] = value; dirty = true; }
		public static void DeleteAll() { values.Clear(); dirty = true; }
		public static IEnumerable<string> Keys { get { return values.Keys.OrderBy(k => k, StringComparer.Ordinal); } }

		/// <summary>Loads the preferences from a file (one "key&lt;TAB&gt;type&lt;TAB&gt;value" a line) and saves every change there.</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				if (p[1] == "i") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[1] == "f") values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[0]] = p[2];
			}
		}

		public static void Save()
		{
			if (file == null || !dirty) return;
			dirty = false;
			File.WriteAllLines(file, Keys.Select(k => k + "\t" + (values[k] is int ? "i" : values[k] is float ? "f" : "s") + "\t" + Format(values[k])));
		}

		public static string Format(string key) { return values.TryGetValue(key, out object v) ? Format(v) : "(none)"; }
		static string Format(object v) { return v is float f ? f.ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
		public static void LogException(Exception e)
		{
			Engine.Exceptions.Add(e);
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
		}
	}
}
