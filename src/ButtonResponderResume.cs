/*
 * Toggles pause from a UI button, re-enabling the audio listener and unmuting background audio
 * before a click sound. If isPaused is 0, it shows the black background and sets isPaused to 1.
 * Otherwise it hides the background, clears isPaused, resumes iTween and hides the remove-ads
 * button.
 */
using UnityEngine;

public class ButtonResponderResume : ButtonListener {

	public Transform pauseAlert;

	/** this game object **/
	public Transform blackBg; // blanking screen is used for black background
	private Vector3 alertScale;
	private RectTransform rt;
	public AudioListener audioListener;

	public override void OnStart(){
		rt = transform as RectTransform;
	}		
	
	public override void OnButtonClicked () {
		
		audioListener.enabled = true;

		if(SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().mute = false;
		if(SoundBase.Instance != null)	SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		
		if(GamePlay.agent.isPaused == 0){			
			/* show pause alert **/
			blackBg.gameObject.active = true;
			GamePlay.agent.isPaused = 1;
		}else{
			blackBg.gameObject.active = false;
			GamePlay.agent.isPaused = 0;
			iTween.Resume();
			if(AdsRemover.agent != null) AdsRemover.agent.hideRemoveAdsButton();
		}
	}
	
}
