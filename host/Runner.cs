using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Starts a scene and carries out the typed commands, as the engine and a player would.</summary>
	public static class Runner
	{
		public static bool classic;
		static bool held;

		/// <summary>The store's and the ad's callbacks, which JCBridge calls on a paid purchase or a watched video.</summary>
		static readonly string[] callbacks = { "Shop.addThisCoinPack", "ButtonResponderLevel.OnRewaredAdUnlockLevel" };

		public static string Start(string scene, string prefsFile, bool classicScreens)
		{
			classic = classicScreens;
			held = false;
			if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
			Scenes.Register();
			Engine.LoadScene(scene);
			return "Loaded " + scene;
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Step();
		}

		/// <summary>The active object of that name, the last one made if several.</summary>
		public static GameObject Find(string name)
		{
			return Engine.Objects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static string Execute(string line)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			string arg = words.Length > 1 ? words[1] : null;
			string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
			switch (words[0])
			{
				case "frames": Frames(int.Parse(arg)); return "";
				case "wait": Frames((int)Math.Ceiling(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Time.frameLength)); return "";
				case "tap": return Tap(rest, true);
				case "hold": return Tap(rest, false);
				case "release":
					held = false;
					Input.SetButton("Fire1", false);
					Input.SetMouseButton(false);
					Frames(1);
					return "";
				case "call": return Call(arg, words.Length > 2 ? words[2] : null);
				case "type":
					GameObject field = Find(arg);
					if (field == null || field.GetComponent<InputField>() == null) return "No input field " + arg;
					field.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
					return "";
				case "axis": Input.SetAxis(arg, float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); return "";
				case "button":
					Input.SetButton(arg, true);
					Frames(1);
					Input.SetButton(arg, false);
					Frames(1);
					return "";
				case "show": return Show();
				case "prefs":
					if (arg != null) return arg + " = " + PlayerPrefs.Format(arg);
					return string.Join("\n", PlayerPrefs.Keys.Select(k => k + " = " + PlayerPrefs.Format(k)));
				case "sounds":
					string played = string.Join("\n", AudioSource.played);
					AudioSource.played.Clear();
					return played;
				default: return "Unknown command: " + words[0];
			}
		}

		/// <summary>Presses the mouse over the centre of a UI object and, for a tap, releases it a few frames later.
		/// A hold while the mouse is held moves it there without a new press, so holds make a drag.</summary>
		static string Tap(string name, bool release)
		{
			GameObject target = Find(name);
			if (target == null) return "No active object " + name;
			Input.mousePosition = target.transform.position;
			if (release || !held)
			{
				Input.SetButton("Fire1", true);
				Input.SetMouseButton(true);
			}
			held = !release;
			Frames(3);
			if (release) return Execute("release");
			return "";
		}

		/// <summary>What a UI Button's onClick does: the public method on the active component of that type.</summary>
		static string Call(string target, string value)
		{
			if (callbacks.Contains(target)) return target + " is a store or ad callback, not a button";
			int dot = target.LastIndexOf('.');
			string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
			MonoBehaviour component = Engine.Objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.GetComponents<MonoBehaviour>())
				.LastOrDefault(c => c.GetType().Name == typeName && c.enabled);
			if (component == null) return "No active " + typeName;
			MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (m == null) return "No method " + target;
			object[] args = m.GetParameters().Length == 1 ? new object[] { int.Parse(value) } : null;
			try { m.Invoke(component, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			Frames(1);
			return "";
		}

		public static string Show()
		{
			StringBuilder text = new StringBuilder("Scene: " + Engine.sceneName + "\n");
			foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy).ToList())
			{
				Text label = g.GetComponent<Text>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) text.Append(g.name + ": " + label.text.Replace("\n", "\\n") + "\n");
				TextMesh mesh = g.GetComponent<TextMesh>();
				if (mesh != null && !string.IsNullOrEmpty(mesh.text)) text.Append(g.name + ": " + mesh.text.Replace("\n", "\\n") + "\n");
			}
			foreach (Exception e in Engine.Exceptions) text.Append("Exception: " + e.GetType().Name + ": " + e.Message + " at " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim() + "\n");
			Engine.Exceptions.Clear();
			return text.ToString().TrimEnd();
		}
	}
}
