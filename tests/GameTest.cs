using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of the tests: the engine is one per process, so each test starts from nothing, with fresh preferences.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Debug.quiet = true;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Starts the host at a scene, as `dotnet run --project host -- SCENE` does.</summary>
	protected static void Start(string scene, bool classic = false)
	{
		Host.Runner.Start(scene, null, classic);
	}

	/// <summary>The preferences the menus leave for a race (player Ace, flag 3), then the GamePlay scene.</summary>
	protected static void StartGamePlay(int gameType, int level, bool classic = false)
	{
		PlayerPrefs.SetInt("GameType", gameType);
		PlayerPrefs.SetInt("SelectedLevel", level);
		PlayerPrefs.SetString("PlayerName", "Ace");
		PlayerPrefs.SetInt("SelectedFlag", 3);
		Monitor.shufflePlayerIndexes();
		Start("GamePlay", classic);
	}

	protected static string Run(params string[] commands)
	{
		string output = "";
		foreach (string c in commands) output += Host.Runner.Execute(c) + "\n";
		return output;
	}

	/// <summary>The text of the active label of that name, or null.</summary>
	protected static string Text(string name) { return Host.Runner.Find(name)?.GetComponent<UnityEngine.UI.Text>()?.text; }
	protected static bool Shown(string name) { return Host.Runner.Find(name) != null; }

	/// <summary>Runs the commands and returns what the game logged meanwhile.</summary>
	protected static string Logged(params string[] commands) { return Logged(() => Run(commands)); }

	protected static string Logged(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Debug.quiet = false;
		try { act(); }
		finally { Console.SetOut(console); Debug.quiet = true; }
		return log.ToString();
	}

		public void Dispose() { Engine.Reset(); }
}
