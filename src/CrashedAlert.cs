/*
 * Shows a crash alert when Player.sideHitFlag is 1 or -1 and the game is not paused. It shakes the
 * camera, pauses, and after 0.3 seconds shows the alert, disables the listener, may launch an
 * interstitial and shows the remove-ads button. ResumeGame moves the flags on, restores health for
 * an opponent hit and unpauses, then clears both flags 0.6 seconds later. RestartGame and
 * OnLevelSelection clear the flags before loading a scene.
 */
using UnityEngine;
using System.Collections;

public class CrashedAlert : MonoBehaviour
{
	public GameObject crashAlert;
	
	// Use this for initialization
	void Start ()
	{
		crashAlert.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// ShowCrashedAlert sets isPaused before its first yield, which stops a second start on
		// later frames while the flag is still set.
		if(Player.sideHitFlag == 1 && GamePlay.agent.isPaused == 0) StartCoroutine("ShowCrashedAlert");
		if(Player.sideHitFlag == -1 && GamePlay.agent.isPaused == 0) StartCoroutine("ShowCrashedAlert");
	}
	
	private IEnumerator DisableSound(){
		yield return new WaitForSeconds(0.25f);
		Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
	}
	
	private IEnumerator ShowCrashedAlert(){
		print("**Crash " + LevelSelection.levelName);
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.25f, 0.15f), "time", 0.25f));
		GamePlay.agent.isPaused = 1;
		yield return new WaitForSeconds(0.3f);
		crashAlert.gameObject.SetActive(true);
		
		Camera.main.gameObject.GetComponent<AudioListener>().enabled = false;
		
		if(PlayerPrefs.GetInt("AdsRemoved") == 0) {
			JCBridge.LaunchAdInterstitial();
		}
		if(AdsRemover.agent != null) AdsRemover.agent.showRemoveAdsButton();
	}
	
	public void ResumeGame(){
		Camera.main.gameObject.GetComponent<AudioListener>().enabled = true;
		
		StartCoroutine(Player.AllowHit(1));
		crashAlert.gameObject.SetActive(false);
		
		if(AdsRemover.agent != null) AdsRemover.agent.hideRemoveAdsButton();
		
		// undamage itself
		if(Player.sideHitFlag == 1)Player.sideHitFlag = 2;
		if(Player.sideHitFlag == -1) Player.sideHitFlag = -2;
		
		if(Player.opponentHitFlag == 1){
			Player.opponentHitFlag = 2;
			GamePlay.agent.health = 3;
		}
		
		GamePlay.agent.isPaused = 0;
		StartCoroutine(ResetSideHitFlag());
	}
	
	// resetting sideHitFlag
	private IEnumerator ResetSideHitFlag(){
		yield return new WaitForSeconds(0.6f);
		Player.sideHitFlag = 0;
		Player.opponentHitFlag = 0;
		GamePlay.player.setActualMaterial();
	}
	
	public void RestartGame(){		
		Player.sideHitFlag = 0;
		Player.opponentHitFlag = 0;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void OnLevelSelection(){	
		Player.sideHitFlag = 0;
		Player.opponentHitFlag = 0;
		
		// stopping the audio if on
		// audio sound
		if(SoundBase.Instance != null) if(SoundBase.Instance.GetComponent<AudioSource>().isPlaying) {
			SoundBase.Instance.GetComponent<AudioSource>().mute = false;			
			SoundBase.Instance.GetComponent<AudioSource>().Stop();	
		}
		Application.LoadLevel("LevelSelection");
	}
}
