/*
 * Starts Runner on the chosen scene and prints its reply. It then passes each input line to
 * Runner.Execute until input ends or "quit" arrives, and saves PlayerPrefs.
 */
using System;

namespace Host
{
	public static class Program
	{
		/// <summary>dotnet run --project host -- [--classic] [--prefs FILE] [SCENE], then commands on standard input.</summary>
		public static int Main(string[] args)
		{
			bool classic = false;
			string prefs = null, scene = "MainMenu";
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--classic") classic = true;
				else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
				else scene = args[i];
			}
			Console.WriteLine(Runner.Start(scene, prefs, classic));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				string output = Runner.Execute(line);
				if (output.Length > 0) Console.WriteLine(output);
			}
			UnityEngine.PlayerPrefs.Save();
			return 0;
		}
	}
}
