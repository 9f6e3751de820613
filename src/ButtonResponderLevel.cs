/*
 * A level-select button that reads saved progress from PlayerPrefs to show a locked or unlocked
 * state and badge, animates the most recently unlocked level, and on click either loads the level
 * or plays locked feedback. Each level's value is stored under gameTypeLevelName plus
 * buttonNumber: -1 means locked, and any other value indexes LevelSelection.agent.badgeImages.
 * OnStart chooses between the static display and the unlock coroutine, while OnUpdate keeps
 * isEnabled in step with LevelSelection's animationFlag. The rewarded-ad path goes through
 * JCBridge, and OnRewaredAdUnlockLevel then stores rank 0 for this level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ButtonResponderLevel : ButtonListener {
	public Transform lockedSet;
	public Transform unlockedSet;
	public UnityEngine.UI.Text headingLabel;
	public UnityEngine.UI.Text scoreLabel;
	public UnityEngine.UI.Text starsLabel;
	public int buttonNumber;
	RawImage rwIcon;


	/// <summary>
	/// Set in Awake, so with several level buttons in a scene this holds whichever one woke last.
	/// </summary>
	public static ButtonResponderLevel instance;
	void Awake()
	{
		instance = this;
	}

	public UnityEngine.UI.Button watchVideoButton;
	int islevelUnlocked = 0;
	
	public override void OnStart() {
		watchVideoButton.gameObject.SetActive(false);
		rwIcon = lockedSet.GetComponent<RawImage> ();
		int tempFlag =0;
		// Example: a stored FreshLevelUnlocked of 5 selects button 4 for the unlock animation. A
		// stored 0 skips this path entirely.
		if(PlayerPrefs.GetInt ("FreshLevelUnlocked") != 0 && buttonNumber == (PlayerPrefs.GetInt ("FreshLevelUnlocked") -1 ))
		{
						headingLabel.color = Color.green;
						tempFlag = 1;
				}
		if(tempFlag ==0){
			// Any value other than -1 is used directly as an index into badgeImages, so saved
			// ranks must stay within that array's bounds.
			if (PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber) != -1) {
				islevelUnlocked = 1;
				watchVideoButton.gameObject.SetActive(false);
				if(PlayerPrefs.GetInt ("FreshLevelUnlocked") != buttonNumber)
				{
				// The badge is moved to a fixed offset and size. The same placement is repeated in
				// the coroutine, the reward path and unlockLevel.
				rwIcon.texture = LevelSelection.agent.badgeImages [(PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber))];
				rwIcon.rectTransform.anchoredPosition = new Vector3 (-100, 105, 0);
				rwIcon.rectTransform.sizeDelta = new Vector3 (50, 50);
				headingLabel.color = Color.green;

				}

			}
		}

		if (tempFlag == 1) {
						StartCoroutine (animateLevelBadgesAndUnlockLevel ());
				}

	}
	/// <summary>
	/// Disables scrolling and hides the badge, then after one second shows it at 2.5x scale and
	/// shrinks it to 1 over 0.25s. iTween calls playBadgeSound by name when that finishes, and
	/// after another second LevelSelection scrolls to the next level.
	/// </summary>
	IEnumerator animateLevelBadgesAndUnlockLevel()
	{
		print("Unlockeeeeee");
		watchVideoButton.gameObject.SetActive(false);
		LevelSelection.agent.setScrollingEnabled (false);
		islevelUnlocked = 1;
		rwIcon.gameObject.SetActive(false);

		yield return new WaitForSeconds (1);
		print("LevelRank: "+PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber));
		if (PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber) != -1) {
			rwIcon.texture = LevelSelection.agent.badgeImages [(PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber))];
			rwIcon.rectTransform.anchoredPosition = new Vector3 (-100, 105, 0);
			rwIcon.rectTransform.sizeDelta = new Vector3 (50, 50);
			rwIcon.gameObject.SetActive (true);
			rwIcon.transform.localScale = new Vector3 (2.5f, 2.5f, 2.5f);
			iTween.ScaleTo (rwIcon.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound", "oncompletetarget", this.gameObject));
				}

		yield return new WaitForSeconds (1);
		LevelSelection.agent.scrollToNextLevel ();
	}
	public override void OnButtonClicked() {
		// Clicks are ignored while LevelSelection reports an alert in progress.
		if (LevelSelection.isAlertInProgress == 0) {
			respondToButtonClick ();	
				}
		}
void respondToButtonClick()
	{
		print("LevelRank: "+PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber));
		if (PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber) != -1) {
			PlayerPrefs.SetInt ("SelectedLevel", buttonNumber);
			LevelSelection.agent.displayLoading ();

				print ("Button Number=" + buttonNumber);
				// Concatenates onto the existing static levelName rather than replacing it.
				LevelSelection.levelName = LevelSelection.levelName + buttonNumber;
			// RallyRace levels open the LevelReview scene first, and every other game type goes
			// straight to GamePlay.
			if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace){
				Application.LoadLevel("LevelReview");
			}else{
				Application.LoadLevel ("GamePlay");
			}
				// Stores the last chosen level for this game type under an "HL" prefixed key.
				PlayerPrefs.SetInt ("HL" + LevelSelection.gameTypeLevelName, buttonNumber);
				if (SoundBase.Instance != null) {
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
				}
		} else {
			print("*****");
			// For a locked level, copies the locked graphic at the same world position and scale
			// under this button. UIFadeOut is set to scale without rotating to play it out, and
			// the original stays in place.
			Transform clone=Instantiate(lockedSet);	
			clone.position=lockedSet.position;
			clone.localScale=lockedSet.lossyScale;
			clone.parent = this.transform;
			clone.gameObject.AddComponent<UIFadeOut>();
			clone.gameObject.GetComponent<UIFadeOut>().shouldRotate = false;
			clone.gameObject.GetComponent<UIFadeOut>().shouldScale = true;

			if (SoundBase.Instance != null) {
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.checkpoint);
			}
		}
	}
	public override void OnUpdate()
	{
		// A flag of 1 disables the button and 0 enables it, while any other value leaves isEnabled
		// unchanged.
		if (LevelSelection.agent.animationFlag == 1) {
			if (isEnabled == true)
			{
				isEnabled = false;
			}
				}
		if (LevelSelection.agent.animationFlag == 0)
		{
			if (isEnabled == false)
			{
				isEnabled = true;
			}
		}
		}

	public void WatchVideoAd()
	{
		print("WV_UN_" + (buttonNumber));
		// The ad is offered only when the previous level is unlocked. Otherwise a popup alert is
		// shown for this button.
		if (PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + (buttonNumber - 1)) != -1) {
			// Request type 1, this button's number and its transform go into JCBridge's static
			// fields before the ad is launched.
			JCBridge.requestType = 1;
			JCBridge.requestNumber = buttonNumber;
			JCBridge.requestedObjRef = this.transform;
			JCBridge.LaunchRewardVideoAd ();
		} else {
			print("Unlock Previous....");
			LevelSelection.agent.PopUpAlert (this.transform.GetComponent<RectTransform> (), buttonNumber);
				}
	}
	public void OnRewaredAdUnlockLevel()
	{
		UnlockLevelByReward();
		print("ButtonNum requsted "+buttonNumber);
	}
	void UnlockLevelByReward () 
	{
		islevelUnlocked = 1;
		watchVideoButton.gameObject.SetActive(false);
		// Writing 0 marks the level unlocked and selects badgeImages[0]. focusedLevel is also
		// advanced by one.
		PlayerPrefs.SetInt(LevelSelection.gameTypeLevelName+buttonNumber,0);
			rwIcon.texture = LevelSelection.agent.badgeImages [(PlayerPrefs.GetInt (LevelSelection.gameTypeLevelName + buttonNumber))];
			rwIcon.rectTransform.anchoredPosition = new Vector3(-100,105,0);
			rwIcon.rectTransform.sizeDelta = new Vector3(50,50);
			headingLabel.color = Color.green;
			LevelSelection.focusedLevel++;



	}

	/// <summary>
	/// Called by name through iTween's oncomplete. It shakes the button and plays the badgeHit
	/// clip.
	/// </summary>
	void playBadgeSound()
	{
		print("playBadgeSound");

		iTween.ShakePosition(this.gameObject,iTween.Hash("x",1.0f,"y",2.0f,"time",0.5f));
		if (SoundBase.Instance != null) {
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.badgeHit);
		}
	}

	public IEnumerator unlockLevel()
	{
		// Shrinks the lock graphic over 0.3s, and the 0.35s wait lets that finish before badge 0
		// is shown and the graphic regrows. Scrolling is re-enabled only when no alert is in
		// progress.
		iTween.ScaleTo(lockedSet.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.3f));
		
		yield return new WaitForSeconds(0.35f);
		rwIcon.texture = LevelSelection.agent.badgeImages [0];
				rwIcon.rectTransform.anchoredPosition = new Vector3(-100,105,0);
		rwIcon.rectTransform.sizeDelta = new Vector3(50,50);
		headingLabel.color = Color.green;
		iTween.ScaleTo(lockedSet.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f));
		if (LevelSelection.isAlertInProgress == 0) {
						LevelSelection.agent.setScrollingEnabled (true);
				}
				
		if (SoundBase.Instance != null) {
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.unlockLevel);
		}
	}
}
