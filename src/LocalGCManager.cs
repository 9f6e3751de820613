/*
 * Signs the local player into the platform social service on iPhone and Android builds and, after
 * a successful sign-in, loads two leaderboards and writes their scores to the log. The static
 * IsAuthenticated flag is set only by the sign-in callback and gates ReportScore, so scores are
 * sent only after that callback has succeeded. Start also publishes the instance through the
 * static agent.
 */
using UnityEngine;



public class LocalGCManager : MonoBehaviour {

	public static string LEADERBOARD_ID_SHOOTING = "BestCarshootingcount";
	public static string LEADERBOARD_ID_POLICE = "Totalnumberofcarscrashed";
	
	private UnityEngine.SocialPlatforms.ILeaderboard m_Leaderboard ;
	
	public static bool IsAuthenticated;
	public static LocalGCManager agent;
	
	// Use this for initialization
	private void Start() {
		agent = this;
		// The flag is static, so a later instance skips sign-in once it has succeeded.
		if (!IsAuthenticated)
		{
			AuthenticateLocalUser();
		}
	}
	
	private void AuthenticateLocalUser() {
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		UnityEngine.Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				IsAuthenticated = true;
				Debug.Log ("Authentication successful");
				string info = "Username: " + UnityEngine.Social.localUser.userName + 
					"\nUser ID: " + UnityEngine.Social.localUser.id + 
						"\nIsUnderage: " + UnityEngine.Social.localUser.underage;
				Debug.Log (info);
				InitLeaderboard (LEADERBOARD_ID_SHOOTING);
				InitLeaderboard (LEADERBOARD_ID_POLICE);
			}
			else
			{
				Debug.Log ("Authentication failed");
			}
			
		});
	}

	private void InitLeaderboard (string leaderboardId)
	{
		// Each call replaces m_Leaderboard, so after both calls it holds the police leaderboard,
		// and DidLoadLeaderboard reads the field rather than a parameter.
		m_Leaderboard = UnityEngine.Social.CreateLeaderboard();
		m_Leaderboard.id = leaderboardId;
		m_Leaderboard.LoadScores(result => DidLoadLeaderboard(result));  //load the leaderboard
	}
	
	private void DidLoadLeaderboard(bool result)
	{
		Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");
		foreach(UnityEngine.SocialPlatforms.IScore score in m_Leaderboard.scores)
		{
			Debug.Log(score);
		}
	}
	
	
	public void ReportScore(long score, string leaderboardID)
	{
		if (IsAuthenticated)
		{
			Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
			UnityEngine.Social.ReportScore(score, leaderboardID, success => {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
		else
			Debug.Log("Failed: User not authenticated!");
		
	}
}
