/*
 * Pauses a race from a UI button. A click is ignored unless the button is active and raceStatus is
 * neither 0 nor 2; otherwise it mutes playing background audio, plays a click and runs pauseGame.
 * Pausing disables the audio listener, shows the black background and sets GamePlay.agent.isPaused
 * to 1. If this object has tweens, it pauses iTween, and it shows the remove-ads button. An
 * interstitial launches only when the AdsRemoved pref is 0, and OnUpdate keeps isEnabled off while
 * paused.
 */
using UnityEngine;
using System.Collections;

public class ButtonResponderPause : ButtonListener {

	public Transform pauseAlert;
	private Vector3 pauseAlertPosition;

	/** this game object **/
	public Transform blackBg;  						// blanking screen is used for black background
	private Vector3 alertScale;
	private RectTransform rt;

	public AudioClip appear;
	public AudioListener audioListener;
	/// <summary>
	/// Static handle set in OnAwake; the last instance to wake overwrites it.
	/// </summary>
	public static ButtonResponderPause agent;

	public override void OnAwake(){agent = this;}

	public override void OnStart(){
		blackBg.gameObject.active = false;
		rt = transform as RectTransform;
		// In COP and PLANE modes the button is lifted 50 units scaled to screen height, e.g. 75 at
		// 1152 pixels high.
		if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) transform.position += new Vector3(0, 50 * Screen.height/768f, 0);
		if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) transform.position += new Vector3(0, 50 * Screen.height/768f, 0);
	}	

	IEnumerator disablePause(){ 
		yield return new WaitForSeconds(0.01f);
		pauseAlert.gameObject.active = false;
	}
	
	public override void OnButtonClicked () {
	
		// do not pause unless objects are active
		if(!transform.gameObject.active || GamePlay.agent.raceStatus == 0 || GamePlay.agent.raceStatus == 2) return;
		
		/** audio sound **/
		if(SoundBase.Instance != null) if(SoundBase.Instance.GetComponent<AudioSource>().isPlaying) {

			SoundBase.Instance.GetComponent<AudioSource>().mute = true;

		}

		if(SoundBase.Instance != null)	SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		
		pauseGame();
	}

	public void pauseGame(){

		if(GamePlay.agent.isPaused == 0) {
			pauseTheGame();
			if(PlayerPrefs.GetInt("AdsRemoved") == 0) {
				JCBridge.LaunchAdInterstitial();
			}
		}
	}

	public void pauseTheGame(){
		audioListener.enabled = false;

		blackBg.gameObject.active = true;
		GamePlay.agent.isPaused = 1;

		if(iTween.Count(gameObject)>0) iTween.Pause();		
		if(AdsRemover.agent != null) AdsRemover.agent.showRemoveAdsButton();
	}

	public override void OnUpdate() {
		
		if(GamePlay.agent.isPaused == 1) isEnabled = false;
		if(GamePlay.agent.isPaused == 0) isEnabled = true;
	}
	
}
