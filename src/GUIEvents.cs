/*
 * Runs the mode-select menu. Awake and Start read saved progress from PlayerPrefs, count completed
 * levels and build the pop-up texts. CheckUnlockGameMode then toggles the lock overlays and may
 * show a one-time unlock pop-up. Each Play* handler either saves a GameType and loads a scene or,
 * while its mode is locked, shows a pop-up through PopUpAlert that the DisableAlert1 coroutine
 * shrinks three seconds later. UnlockGameMode passes the last locked mode to JCBridge as a
 * purchase request, and Update polls JCBridge every frame for the answer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIEvents : MonoBehaviour {
	
	public Transform loading;
	public InputField playerNameField;
	/// <summary>
	/// Number of completed levels needed before the gated modes open. Awake copies it and
	/// policeCrashToUnlock into the statics below.
	/// </summary>
	public int smashNCrashToUnlock=5;
	public int policeCrashToUnlock = 5;
	public RectTransform levelLockAlert;
	private Vector3 actualScale;
	
	public RectTransform policeCrashButton;
	
	public RectTransform smashNCrashButton;
	public RectTransform shootingButton;
	public RectTransform driftButton;
	
	private string smashNCrashDisToUnlock;
	private string policeCrashDisTounlock;
	private string shootingDisToUnlock;
	private string smashNCrashDis_Unlocked;
	private string policeCrashDis_Unlocked;
	private string shootingDis_Unlocked;
	private string drift_dis;
	
	/// <summary>
	/// Code of the pop-up now showing (1, 2, 3 or 5), or 0 when none is showing. The Play* handlers
	/// don't re-show a pop-up whose code already matches.
	/// </summary>
	private int inProgress=0;
	private int prevProgress;
	/// <summary>
	/// Racing-mode progress that every mode gate compares against smashNCrashToUnlock. Start fills
	/// it.
	/// </summary>
	private int pref_PlaySmashAndCrash=0;
	private int pref_PlayPoliceCrash=0;
	/// <summary>
	/// When true, Start treats the racing requirement as met. Awake forces it off on mobile
	/// platforms.
	/// </summary>
	public bool unlockLevels=false;
	public Transform purchaseBg;
	/// <summary>
	/// Last locked mode the player tapped (2, 3, 4 or 5). UnlockGameMode sends it as the purchase
	/// request.
	/// </summary>
	int targetMode=0;
	
	/// <summary>
	/// Static copies of the thresholds, set in Awake and readable without an instance.
	/// </summary>
	public static int _smashNCrashToUnlock;
	public static int _policeCrashToUnlock;
	/// <summary>
	/// Set to 1 when CheckUnlockGameMode shows an unlock pop-up, and back to 0 by
	/// DisableUnlockAlert.
	/// </summary>
	public static int isAlertActived;
	
	void Awake()
	{
		isAlertActived=0;
		_smashNCrashToUnlock=smashNCrashToUnlock;
		_policeCrashToUnlock=policeCrashToUnlock;
		// Restores the saved name unless it is empty or is "You", the value PlayRally stores for a
		// blank name.
		if( PlayerPrefs.GetString("PlayerName").Length>0 && PlayerPrefs.GetString("PlayerName").CompareTo("You")!=0  && playerNameField!=null)
		{
			playerNameField.text=PlayerPrefs.GetString("PlayerName");
		}
		// First run only: resets both mode flags and sets oneTimeFlag so later launches skip this
		// block.
		if(PlayerPrefs.GetInt("oneTimeFlag")==0)
		{
			PlayerPrefs.SetInt("PlaySmashAndCrash",0);
			PlayerPrefs.SetInt("PlayPoliceCrash",0);
			PlayerPrefs.SetInt("oneTimeFlag",1);
		}
		if( Application.isMobilePlatform)
		{	unlockLevels=false;	}
	}
	// Use this for initialization
	void Start () {
		// A positive saved flag means the mode was already opened, so progress starts at the
		// threshold. Otherwise it counts levels 2 to 30 whose LevelRank_ value isn't -1, and a
		// missing key reads as 0, which also counts. Example: with levels 2 to 27 at -1 and levels
		// 28 to 30 holding other values, the count is 3.
		pref_PlaySmashAndCrash = PlayerPrefs.GetInt("PlaySmashAndCrash")<=0? 0:smashNCrashToUnlock;
		if(pref_PlaySmashAndCrash==0)
		{
			for(int i=2;i<=30;i++)
			{
				if(PlayerPrefs.GetInt("LevelRank_"+i)!=-1)
				{
					pref_PlaySmashAndCrash++;
				}
				print("pref_PlaySmashAndCrash....."+pref_PlaySmashAndCrash);
			}
		}
		
		// Same count for the police mode, using the SCLevelRank keys. Neither count is capped; the
		// gates only test >=.
		pref_PlayPoliceCrash = PlayerPrefs.GetInt("PlayPoliceCrash")<=0? 0:policeCrashToUnlock;
		if(pref_PlayPoliceCrash==0)
		{
			for(int i=2;i<=30;i++)
			{
				if(PlayerPrefs.GetInt("SCLevelRank"+i)!=-1)
				{
					pref_PlayPoliceCrash++;
					
				}
			}
		}
		
		if(unlockLevels)
		{
			pref_PlaySmashAndCrash = smashNCrashToUnlock;
		}
 
		// Singular or plural wording from the shortfall: 5-4=1 gives "Level", 5-3=2 gives
		// "Levels".
		string txt1 = smashNCrashToUnlock-pref_PlaySmashAndCrash >1?"Levels":"Level";
		string txt2 = policeCrashToUnlock-pref_PlayPoliceCrash >1?"Levels":"Level";
		
		// Each locked message is built from the racing-mode shortfall and txt1.
		smashNCrashDisToUnlock ="Complete "+(smashNCrashToUnlock-pref_PlaySmashAndCrash)+" more Racing Mode \n"+ txt1+" To Unlock "; 
		policeCrashDisTounlock ="Complete "+(smashNCrashToUnlock-pref_PlaySmashAndCrash)+" more Racing Mode \n"+ txt1+" To Unlock "; 
		shootingDisToUnlock ="Complete "+(smashNCrashToUnlock-pref_PlaySmashAndCrash)+" more Racing Mode \n"+ txt1+" To Unlock"; 
		
		smashNCrashDis_Unlocked = "Congrats !\n All Modes Unlocked. ";
		shootingDis_Unlocked = "Congrats !\n All Modes Unlocked. ";
		policeCrashDis_Unlocked = "Congrats !\n All Modes Unlocked. ";
		drift_dis ="Stay tuned... Drift Mode \nCooming Soon !";
		
		// Must run after the counts and texts are set, because the gating and any pop-up read
		// them.
		CheckUnlockGameMode();
	}
	
	void CheckUnlockGameMode()
	{
		if(policeCrashButton!=null)
		{
			// Child 0 of each mode button is its lock overlay and is active while that mode is
			// locked.
			smashNCrashButton.GetChild (0).gameObject.SetActive( PlayerPrefs.GetInt("ShootingBestScore")>=20?false:true);
			policeCrashButton.GetChild(0).gameObject.SetActive(pref_PlayPoliceCrash>=policeCrashToUnlock?false:true);
			smashNCrashButton.GetChild(0).gameObject.SetActive(pref_PlaySmashAndCrash>=smashNCrashToUnlock?false:true);
			policeCrashButton.GetChild(0).gameObject.SetActive(pref_PlaySmashAndCrash>=smashNCrashToUnlock?false:true);
        	shootingButton.GetChild (0).gameObject.SetActive(pref_PlaySmashAndCrash>=smashNCrashToUnlock?false:true);
		}
		
		if(levelLockAlert!=null)
		{
			// Resets the pop-up, its last child and the parent's RawImage backdrop to hidden
			// before deciding whether to show one.
			levelLockAlert.parent.GetComponent<RawImage>().enabled=false;
			levelLockAlert.transform.GetChild(levelLockAlert.transform.childCount-1).gameObject.SetActive(false);
			levelLockAlert.gameObject.SetActive(false);
			// The branches share the racing test but check different saved flags in order
			// (shooting, then smash, then police). Each branch sets its flag, so a launch shows at
			// most one pop-up. Example: with all flags at 0 and the threshold met, launches show
			// codes 5, then 1, then 2.
			if(pref_PlaySmashAndCrash>=smashNCrashToUnlock &&  PlayerPrefs.GetInt("PlayShootingMode")<=0 )
			{
				// Stops a pending DisableAlert1 so it can't shrink this pop-up.
				StopCoroutine("DisableAlert1");
				levelLockAlert.parent.GetComponent<RawImage>().enabled=true;
				levelLockAlert.transform.GetChild(levelLockAlert.transform.childCount-1).gameObject.SetActive(true);
				isAlertActived=1;
				PlayerPrefs.SetInt("PlayShootingMode",1);
				PopUpAlert(5);
			}
			else if(pref_PlaySmashAndCrash>=smashNCrashToUnlock &&  PlayerPrefs.GetInt("PlaySmashAndCrash")<=0 )
			{
				StopCoroutine("DisableAlert1");
				levelLockAlert.parent.GetComponent<RawImage>().enabled=true;
				levelLockAlert.transform.GetChild(levelLockAlert.transform.childCount-1).gameObject.SetActive(true);
				isAlertActived=1;
				PlayerPrefs.SetInt("PlaySmashAndCrash",1);
				PopUpAlert(1);
			}else if(pref_PlaySmashAndCrash>=smashNCrashToUnlock && PlayerPrefs.GetInt("PlayPoliceCrash")<=0)
			{
				PlayerPrefs.SetInt("PlayPoliceCrash",1);
				levelLockAlert.parent.GetComponent<RawImage>().enabled=true;
				levelLockAlert.transform.GetChild(levelLockAlert.transform.childCount-1).gameObject.SetActive(true);
			    StopCoroutine("DisableAlert1");
				isAlertActived=1;
				PopUpAlert(2);
			}
			
		}
	}
	void Update()
	{
		
		// Only a scene with a purchase backdrop polls the bridge.
		if(purchaseBg==null)
		{	return;}
		
		// purchaseFlag 1 shows the backdrop and 0 hides it; any other value leaves it as it is.
		if(JCBridge.purchaseFlag==1)
		{
			purchaseBg.gameObject.SetActive(true);
		}
		
		if(JCBridge.purchaseFlag==0)
		{
			purchaseBg.gameObject.SetActive(false);
		}
		
		// Handles a finished non-coin purchase once. A response of -1 only logs. A response of 2
		// stores a shooting best score of 20, and 3 sets police progress to its threshold; both
		// rerun CheckUnlockGameMode. Clearing both bridge values keeps later frames from handling
		// the same response again.
		if(JCBridge.inAppResponse!=0 && !JCBridge.coinPackRequest)
		{
			if(JCBridge.inAppResponse==-1)
			{
				print ("purchase unsuccesful...");
			}
			else if(JCBridge.inAppResponse==2){
			
				PlayerPrefs.SetInt("ShootingBestScore",20);
				CheckUnlockGameMode();
			}
			else if(JCBridge.inAppResponse==3){
				pref_PlayPoliceCrash = policeCrashToUnlock;
 				CheckUnlockGameMode();
			}
			JCBridge.purchaseFlag=0;
		    JCBridge.inAppResponse=0;
		}
		
	}
	public void PlayRally()
	{	
		print ("PlayRally");
		SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		
		// A blank name is saved as "You", which Awake then declines to show in the field.
		if(playerNameField.text.Length==0)
		{
			PlayerPrefs.SetString("PlayerName","You");
		}else
		{
			PlayerPrefs.SetString("PlayerName",playerNameField.text);
		}
		
		print ("PlayerName: "+PlayerPrefs.GetString("PlayerName"));
		
		PlayerPrefs.SetInt("GameType",(int)CHASE_GAME_TYPES.CRIMINAL);
		loading.gameObject.SetActive(true);
		Application.LoadLevel("LevelSelection");
		
	}
	
	public void LaunchLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}
	
	public void GoToHelp()
	{
		SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		// The remove-ads button is hidden before leaving for Help, but only when an AdsRemover
		// agent exists.
		if(AdsRemover.agent!=null)
		{
			AdsRemover.agent.hideRemoveAdsButton();
		}
		loading.gameObject.SetActive(true);
		Application.LoadLevel("Help");
	}
	
	public void GoToMainMenu()
	{
		if(SoundBase.Instance!=null){
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		}
		loading.gameObject.SetActive(true);
		Application.LoadLevel("MainMenu");
	}
	
	public void PlayKnockOut()
	{	
		SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		PlayerPrefs.SetInt("GameType",(int)CHASE_GAME_TYPES.TIME);
		loading.gameObject.SetActive(true);
		Application.LoadLevel("LevelSelection");
	}
	
	public void PlayHP()
	{
		// Gated on the racing-mode count, as the other modes are. When locked, it shows pop-up -2
		// above the police button and restarts the three-second hide timer, unless that pop-up is
		// already up.
		if(pref_PlaySmashAndCrash>=smashNCrashToUnlock)
		{
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
			PlayerPrefs.SetInt("GameType",(int)CHASE_GAME_TYPES.COP);
			loading.gameObject.SetActive(true);
			Application.LoadLevel("LevelSelection");
		}else
		{
			if(inProgress!=2)
			{	StopCoroutine("DisableAlert1");
				StartCoroutine("DisableAlert1");
				PopUpAlert(-2);
				inProgress=2;
			}
			// Set even while the pop-up is already showing, so a purchase made from it targets
			// this mode.
			targetMode=3;
		}
	}
	
	
	public void PlaySmashAndCrash()
	{	
		
		// When unlocked, saves PLANE as the GameType and opens LevelSelection. Otherwise it shows
		// pop-up -1 at most once per showing and marks mode 2 as the purchase target.
		if(pref_PlaySmashAndCrash>=smashNCrashToUnlock)
		{	
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
			PlayerPrefs.SetInt("GameType",(int)CHASE_GAME_TYPES.PLANE);
			loading.gameObject.SetActive(true);
			Application.LoadLevel("LevelSelection");	
		}
		else
		{
			if(inProgress!=1)
			{
				inProgress=1;
				StopCoroutine("DisableAlert1");
				StartCoroutine("DisableAlert1");
				PopUpAlert(-1);	
			}
			targetMode=2;
		}
	}
	
	public void PlayShooting()
	{	
		// Shooting bypasses level selection: it fixes SelectedLevel at 1 and sets
		// LevelSelection.levelName before loading GamePlay directly.
		if(pref_PlaySmashAndCrash>=smashNCrashToUnlock)
		{
			LevelSelection.levelName="ShootingMode";
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
			PlayerPrefs.SetInt("SelectedLevel",1);
			PlayerPrefs.SetInt("GameType",(int)CHASE_GAME_TYPES.OUTRUN);
			loading.gameObject.SetActive(true);
			Application.LoadLevel("GamePlay");
		}else
		{
			// For code -5, PopUpAlert hides the pop-up's button, so this locked text appears
			// without it.
			if(inProgress!=5)
			{
				inProgress=5;
				StopCoroutine("DisableAlert1");
				StartCoroutine("DisableAlert1");
				PopUpAlert(-5);
			}
			targetMode=5;
		}
		
	}
	
	
	public void PlayDrift()
	{	
		// Drift only ever shows the coming-soon pop-up. Every tap sets targetMode to 4.
		if(inProgress!=3)
		{
			inProgress=3;
			StopCoroutine("DisableAlert1");
			StartCoroutine("DisableAlert1");
			PopUpAlert(3);
		}
		targetMode=4;
		
	}
	
	/// <summary>
	/// Hides the backdrop and shrinks the pop-up to zero over 0.5 s, leaving it active at scale
	/// zero. It also clears the pop-up code and the alert flag.
	/// </summary>
	public void DisableUnlockAlert()
	{
		levelLockAlert.parent.GetComponent<RawImage>().enabled=false;
		iTween.ScaleTo(levelLockAlert.gameObject, iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType", iTween.EaseType.easeInBack));
		inProgress=0;
		isAlertActived=0;
	}
	
	/// <summary>
	/// Hides the alert's last child at once, waits 3 s, then shrinks the pop-up and clears
	/// inProgress. Callers stop it by name, which works only because it is also started by name.
	/// </summary>
	IEnumerator  DisableAlert1()
	{
		levelLockAlert.transform.GetChild(levelLockAlert.transform.childCount-1).gameObject.SetActive(false);
		yield return new WaitForSeconds(3.0f);
		print("DisableAlert1");
		iTween.ScaleTo(levelLockAlert.gameObject, iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType", iTween.EaseType.easeInBack));
		inProgress=0;
	}
	
	/// <summary>
	/// alertCode &lt; 0 gives the locked text and alertCode &gt; 0 the unlocked text: ±1, ±2 and ±5 select the
	/// buttons; 3 is drift. The pop-up is placed 40 units above the button, and each tween starts
	/// from scale zero.
	/// </summary>
	void PopUpAlert(int alertCode)
	{
		Vector3 velocityPos = levelLockAlert.position;
		// Stops any running tween so a shrink already in progress doesn't fight the grow below.
		iTween.Stop(levelLockAlert.gameObject);
		string levelLockDis =string.Empty;
		
		if(alertCode==-1 || alertCode==1)
		{
			// The pop-up is raised by the button's height plus 40. Example: a button at y 200 with
			// height 80 puts it at y 320.
			velocityPos = new Vector3(smashNCrashButton.position.x, smashNCrashButton.position.y+smashNCrashButton.sizeDelta.y+40,smashNCrashButton.position.z);
			inProgress=1;
			levelLockDis=alertCode==-1?smashNCrashDisToUnlock:smashNCrashDis_Unlocked;
		}
		else if(alertCode==-2 ||alertCode==2 ){
			levelLockDis=alertCode==-2?policeCrashDisTounlock:policeCrashDis_Unlocked;
			velocityPos= new Vector3(policeCrashButton.position.x, policeCrashButton.position.y+policeCrashButton.sizeDelta.y+40,policeCrashButton.position.z);
			inProgress=2;
		}else if(alertCode==-5 ||alertCode==5 ){
			levelLockDis=alertCode==-5?shootingDisToUnlock:shootingDis_Unlocked;
			// The shooting pop-up is also shifted 90 units left of its button.
			velocityPos= new Vector3(shootingButton.position.x-90, shootingButton.position.y+shootingButton.sizeDelta.y+40,shootingButton.position.z);
			inProgress=5;
		}else if(alertCode==3)
		{
			levelLockDis=drift_dis;
			// The drift pop-up is shifted 50 units right. Drift leaves inProgress as PlayDrift set
			// it. An unmatched code keeps the current position and gets empty text.
			velocityPos= new Vector3(driftButton.position.x+50, driftButton.position.y+driftButton.sizeDelta.y+40,driftButton.position.z);
		}
		
		// The button shows only for -1 and -2: positive codes fail the test and -5 is excluded.
		levelLockAlert.GetComponentInChildren<Button>().GetComponent<Image>().enabled=alertCode<0 && alertCode!=-5?true:false;
		levelLockAlert.GetComponentInChildren<Button>().transform.GetChild(0).gameObject.SetActive(alertCode<0 && alertCode!=-5?true:false);
			
		levelLockAlert.transform.GetChild(0).GetComponent<Text>().text = levelLockDis;
		// Scale is zeroed before the move and activation so the pop-up grows from nothing to full
		// size over 0.5 s.
		levelLockAlert.localScale=Vector3.zero; 
		levelLockAlert.position=velocityPos;
		iTween.ScaleTo(levelLockAlert.gameObject, iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType", iTween.EaseType.easeOutBack));
		levelLockAlert.gameObject.SetActive(true);
	}
	
	public void UnlockGameMode(int modeNum)
	{
		// Sends the last locked mode tapped as a non-coin request. A purchaseFlag of 1 makes
		// Update show the backdrop until a response clears it.
		JCBridge.inAppRequest = targetMode;
		JCBridge.coinPackRequest = false;
		print("Unlockmode "+PlayerPrefs.GetInt("GameType"));
		JCBridge.purchaseFlag=1;
	}
}
