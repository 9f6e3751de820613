/*
 * Runs the race-start countdown on a UI text. After a delay it shows maxValue down to 1 in red
 * with a sound each, then GO! in green, popping the text in with iTween each step. It then sets
 * raceStatus to 1, turns the signal mesh green, shrinks the text and destroys the signal. In COP
 * and PLANE modes the coroutine never starts, so the text stays at zero scale.
 */
using UnityEngine;
using System.Collections;

public class CountDown : MonoBehaviour
{
	public float interval;
	public int maxValue;
	public Transform signal;
	private Vector3 actualScale;
 
	void Awake() {
		if(signal.GetComponent<MeshRenderer>().material){
			signal.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0,0.5f);
		}
	}
	
	// Use this for initialization
	void Start () 	{
		// An interval of 0 from the inspector falls back to half a second.
		if(interval == 0)interval = 0.5f; // default value
		
		if(GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.COP && GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.PLANE)StartCoroutine(startCountDown());
		actualScale = transform.localScale;
		transform.localScale = Vector3.zero;
	}
	
	private IEnumerator startCountDown(){
		// With camera animation the count waits 2 seconds first; without it the interval drops to
		// 0.15, so a maxValue of 3 takes four waits, about 0.6 seconds.
		if(GamePlay.agent.animateCamera)
			yield return new WaitForSeconds(2);
		else interval = 0.15f;
		
		for(int i = maxValue; i >= 0; i--){
			yield return new WaitForSeconds(interval);
			
			if(i > 0){
				transform.GetComponent<Gradient>().topColor = new Color(192/255f, 0, 0);
				transform.GetComponent<Gradient>().bottomColor = new Color(64/255f, 0, 0);
				transform.GetComponent<UnityEngine.UI.Text>().text = "" + i;
				if(SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.countdown);
			}else{				
				transform.GetComponent<Gradient>().topColor = new Color(0, 192/255f, 0);
				transform.GetComponent<Gradient>().bottomColor = new Color(0, 64/255f, 0);
				transform.GetComponent<UnityEngine.UI.Text>().text = "GO!";
				if(SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.goNow);
			}
			
			transform.localScale = Vector3.zero;
			
			iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale, "time", interval / 5, "easetype", iTween.EaseType.easeOutBack));
		}
		
		GamePlay.agent.raceStatus = 1;
		if(signal.GetComponent<MeshRenderer>().material){
			signal.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0,0.5f);
		}
		yield return new WaitForSeconds(interval);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", interval / 5, "easetype", iTween.EaseType.easeInSine));
		yield return new WaitForSeconds(interval * 3);
		Destroy(signal.gameObject);
	}
}
