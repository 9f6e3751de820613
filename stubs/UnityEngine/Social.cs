// Stand-in for the platform's sign-in and leaderboard service: nobody is signed in here, every report
// is refused and the leaderboard screen is unavailable.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore { }

	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
			public bool underage { get { return false; } }
			/// <summary>
			/// Sign-in always fails here, calling back false at once, where Unity can sign a user
			/// in on a platform that supports it.
			/// </summary>
			public void Authenticate(Action<bool> callback) { Debug.Log("Social: sign-in is not available"); callback(false); }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore[] scores { get { return new IScore[0]; } }
			public void LoadScores(Action<bool> callback) { callback(false); }
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public static void ShowLeaderboardUI() { Console.WriteLine("Social: the leaderboard is unavailable"); }
	}
}
