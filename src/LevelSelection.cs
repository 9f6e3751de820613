/*
 * Runs a level-select screen whose level buttons are the children of scrollRect. Awake reads the
 * saved game type, picks the matching PlayerPrefs rank-key prefix, finds the highest level whose
 * rank is not -1, sets the heading and may slide in an unlock alert. Start then scrolls the strip
 * so the focused level sits mid-screen. When a fresh level is pending, scrollToNextLevel tweens
 * the strip by one button gap and then calls unlockFreshLevel, which plays the button's unlock
 * coroutine and clears the pending flag. While an alert is shown, scrolling is switched off
 * through setScrollingEnabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour 
{
	public Text heading;
	public RawImage loadingImage;
	public RawImage nextLevelLoadingImage;

    public Transform scrollRect;
	public Transform loading;
	public Texture[] badgeImages;

	[HideInInspector]
	public int animationFlag;

	/// <summary>
	/// Set in Awake to the latest instance; LaunchAlert and DisableAlert reach setScrollingEnabled
	/// through it.
	/// </summary>
	public static LevelSelection agent;
	void Awake ()
	{

		agent = this;
		// Static fields keep their values across scene loads, so the alert state is reset here.
		isAlertInProgress = 0;
		smashNCrashDis_Unlocked = "All Modes Unlocked. ";


		policeCrashDis_Unlocked = "All Modes Unlocked. ";

		// Remember the alert's designed local position before hiding it, so LaunchAlert can slide
		// it back to exactly this spot.
		alertActualPos = alert.localPosition;
		alert.gameObject.SetActive(false);

		if (PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
		{
			// The last level whose rank is not -1 wins, so focusedLevel ends as the highest such
			// level. A missing key reads as 0, which also passes the test.
			for(int i = 1 ; i <= 30; i++)
			{
				if(PlayerPrefs.GetInt("LevelRank_"+i) != -1)
				{
					focusedLevel = i;
				}
			}

			print(focusedLevel);
			// This shows the alert only once, because the flag moves from 0 to -1. It also needs
			// focusedLevel to be past GUIEvents._smashNCrashToUnlock.
			if (PlayerPrefs.GetInt ("PlaySmashAndCrash") == 0 && focusedLevel > GUIEvents._smashNCrashToUnlock) {
				PlayerPrefs.SetInt ("PlaySmashAndCrash", -1);
				LaunchAlert(1);
			}
			heading.text = "Select Racing Mode Level";
			levelName="RacingMode";
		}	
		else if (PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
		{
			for(int i = 1 ; i <= 30; i++)
			{
				if(PlayerPrefs.GetInt("CheckpointLevelRank"+i) != -1)
				{
					focusedLevel = i;
				}
			}
			heading.text = "Select Knock-Out Race Level";
			levelName = "Knock-Out Race";
		}
		else if (PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
		{
			for(int i = 1 ; i <= 30; i++)
			{
				if(PlayerPrefs.GetInt("HPLevelRank"+i) != -1)
				{
					focusedLevel = i;
				}
			}

			heading.text = "Select Police Chase Level";
			levelName = "Police Chase";
		}
		else if (PlayerPrefs.GetInt("GameType") == (int)GameType.SmashAndCrash)
		{
			for(int i = 1 ; i <= 30; i++)
			{
				if(PlayerPrefs.GetInt("SCLevelRank"+i) != -1)
				{
					focusedLevel = i;
				}
			}

			heading.text = "Select Crash Mode Level";
			levelName = "Crash Mode";

			// Same one-shot flag, but no alert is launched for this mode.
			if (PlayerPrefs.GetInt ("PlayPoliceCrash") == 0 && focusedLevel > GUIEvents._policeCrashToUnlock) {
				PlayerPrefs.SetInt ("PlayPoliceCrash", -1);
			}
		}

		// The prefix chosen below is used by Start to build the "HL" key. If the stored type
		// matches none of the four modes, the static prefix keeps whatever value it already held.
		gameType = PlayerPrefs.GetInt ("GameType");

		if (gameType == (int)GameType.RallyRace) {
			gameTypeLevelName = "LevelRank_";
		}else if (gameType == (int)GameType.CheckpointChallenge) {
			gameTypeLevelName = "CheckpointLevelRank";
		}else if (gameType == (int)GameType.HumanPursuit) {
			gameTypeLevelName = "HPLevelRank";
		}else if (gameType == (int)GameType.SmashAndCrash) {
			gameTypeLevelName = "SCLevelRank";
		}
		print ("gameType : " + gameType + "gameTypeLevelName " + gameTypeLevelName);
		print("HighestLevel "+ focusedLevel);
	}

	private int MAX_LEVEL;

	public static int gameType;


	public static string gameTypeLevelName;

	public static int focusedLevel;

	public RectTransform alert;
	int inProgress;
	Vector3 alertActualPos;
	string smashNCrashDis_Unlocked,policeCrashDis_Unlocked;
	public static int isAlertInProgress;
	int alertType;
	public static string levelName;

	public static string HighestLevel;
	/// <summary>
	/// Turns scrolling off and picks the text by type: 1 gives the smash message, and any other
	/// value gives the police message. It stops any running tween, puts the alert one screen width
	/// to the left, then eases it back to alertActualPos over one second. The alert stays up until
	/// DisableHelpAlert runs.
	/// </summary>
	void LaunchAlert(int type)
	{
		isAlertInProgress = 1;
		alertType = type;
		agent.setScrollingEnabled (false);
		alert.GetChild(0).GetComponent<Text>().text = (type == 1)?smashNCrashDis_Unlocked:policeCrashDis_Unlocked;
		iTween.Stop (alert.gameObject);
		alert.localPosition = new Vector3 (-Screen.width, alert.localPosition.y, alert.localPosition.z);
		alert.gameObject.SetActive(true);

		iTween.MoveTo(alert.gameObject,iTween.Hash("position",alertActualPos,"time",1,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
	}
	public void DisableHelpAlert()
	{
		StartCoroutine (DisableAlert (alertType));
	}
	/// <summary>
	/// Slides the alert off to the left over one second and waits that second, so the tween
	/// finishes before the object is deactivated. It then clears the alert state and turns
	/// scrolling back on.
	/// </summary>
	IEnumerator DisableAlert(int type)
	{
		Vector3 pos = new Vector3 (-Screen.width, alert.localPosition.y, alert.localPosition.z);
		iTween.MoveTo(alert.gameObject,iTween.Hash("position",pos,"time",1,"easetype",iTween.EaseType.easeInBack,"islocal",true));
		yield return new WaitForSeconds(1);
		alert.gameObject.SetActive(false);
		isAlertInProgress = 0;

		if (isAlertInProgress == 0) {
			agent.setScrollingEnabled (true);
		}
	}
	void Start () 
	{
		MAX_LEVEL = 30;
		loading.gameObject.SetActive (false);

		// This local variable hides the static focusedLevel and defaults to 1. Level n is child
		// n-1, and GetChild throws for an index outside 0 to childCount-1.
		int focusedLevel = PlayerPrefs.GetInt ("HL"+LevelSelection.gameTypeLevelName , 1);

		print ("focusLevel " + focusedLevel);

		var child = scrollRect.GetChild (focusedLevel - 1);

		// While a fresh unlock is pending, the focus comes from the static value found in Awake
		// instead of the HL key.
		if (PlayerPrefs.GetInt("FreshLevelUnlocked")!=0) 
		{
			focusedLevel = PlayerPrefs.GetInt("FreshLevelUnlocked")-1;
			focusedLevel=LevelSelection.focusedLevel;
			child = scrollRect.GetChild (focusedLevel-1);
			// Levels 1 to 3 stay at the strip's start. From level 4 on, the strip's x is set to
			// half the screen width minus the child's x. For example, width 1280 and child x 1500
			// give a strip x of -860, which centres the child if the strip started at 0.
			if(focusedLevel>=4)
			{
				scrollRect.position = new Vector3(Screen.width/2f - child.transform.position.x, scrollRect.position.y, 
					scrollRect.position.z);
			}
			
		}	
		else if(focusedLevel>=4)
		{
			scrollRect.position = new Vector3(Screen.width/2f - child.transform.position.x, scrollRect.position.y, 
				scrollRect.position.z);
		}


	}
	
	/// <summary>
	/// Runs either directly or as iTween's oncomplete, which is called by name. The pending level
	/// is 1-based, so level 5 is child 4. The level is copied to SelectedLevel, then the flag is
	/// reset to 0 so the unlock is not repeated.
	/// </summary>
	void unlockFreshLevel()
	{
		int level = PlayerPrefs.GetInt("FreshLevelUnlocked");
		ButtonResponderLevel buttonLevelResponder	= scrollRect.GetChild(level-1).GetComponent<ButtonResponderLevel>();
		buttonLevelResponder.StartCoroutine(buttonLevelResponder.unlockLevel());
        PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("FreshLevelUnlocked"));
		PlayerPrefs.SetInt ("FreshLevelUnlocked", 0);
	}
	public void LoadFirstScene()
	{
		Time.timeScale=1;
		Application.LoadLevel ("MainMenu");
		
		if(SoundBase.Instance !=null)
			SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.click);
		
	}
	
	/// <summary>
	/// animationFlag mirrors the state: it is 1 while scrolling is off and 0 while scrolling is on.
	/// </summary>
	public void setScrollingEnabled(bool isEnabled)
	{
		transform.GetComponent<ScrollRect>().enabled=isEnabled;
		LevelSelection.agent.animationFlag=((isEnabled)?0:1);
	}
	public void scrollToNextLevel()
	{
			print ("scrollToNextLevel");
			int level = PlayerPrefs.GetInt("FreshLevelUnlocked");
			// From level 4 on, the strip moves left by the x gap between the previous level's
			// button and the fresh one, then unlocks on completion. For example, buttons at x 900
			// and 1200 move the strip 300 to the left. Lower levels unlock at once.
			if(level>=4)
			{ 
				Transform child1 = scrollRect.GetChild(level-2);
				Transform child2 = scrollRect.GetChild(level-1);
				
				Vector3 TargetPos = new Vector3(scrollRect.position.x - (child2.position.x - child1.position.x),scrollRect.position.y,scrollRect.position.z);
				
				iTween.MoveTo(scrollRect.gameObject,iTween.Hash("position",TargetPos,"time",1.5f,"easetype",iTween.EaseType.easeOutQuad,
				"oncomplete","unlockFreshLevel","oncompletetarget",this.gameObject));
			}
			else
			{
				unlockFreshLevel();
			}
			
	
	}
	
	public void displayLoading()
	{
		loading.gameObject.SetActive (true);
	}
	
	
	/// <summary>
	/// Reparents the shared alert to the tapped button, places it 50 units above it and grows it
	/// from zero scale. The message names focusedLevel + 1 as the level to unlock first.
	/// </summary>
	public void PopUpAlert(RectTransform _btn,int buttonNumber)
	{
		Vector3 actualPos = alert.position;
		iTween.Stop (alert.gameObject);
		string msg = "Please Unlock\nLevel " + (focusedLevel + 1) + " First.";


		alert.parent = _btn.transform;
		actualPos = new Vector3(_btn.position.x ,_btn.position.y +50,_btn.position.z);

		alert.GetChild(0).GetComponent<Text >().text = msg;
		alert.localScale = Vector3.zero;
		alert.position = actualPos;

		iTween.ScaleTo(alert.gameObject , iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType",iTween.EaseType.easeOutBack)) ;
		alert.gameObject.SetActive(true);

		// The coroutine is stopped and started by name, so repeated taps restart the two-second
		// timer instead of stacking timers.
		StopCoroutine ("DisableAlert3");
		StartCoroutine ("DisableAlert3");
		inProgress = 1;
	}
	/// <summary>
	/// After two seconds, shrinks the alert back to zero scale without deactivating it.
	/// </summary>
	IEnumerator DisableAlert3()
	{
		yield return new WaitForSeconds(2);
		print ("DisableAlert1*********************");
		inProgress = 0;
		iTween.ScaleTo(alert.gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.easeInBack));

	}
}
