/*
 * Drives a UI Text label: while number is 1, each frame it sets the text to three dashes, writing
 * only when the text differs. Start caches the starting local scale so the iTween pop helpers can
 * grow the object and then ease it back to that size.
 */
using UnityEngine;
using UnityEngine.UI;

public class AkLabelUpdater : MonoBehaviour {
	public int number;
	private Text textComponent;
	private int fadeFlag;
	Vector3 ActualScale;
	int lowest;
	int highest;
	int timer;

	void Start () {
		textComponent = transform.GetComponent<Text> ();
		ActualScale = transform.localScale;
		fadeFlag = -1;
		lowest = 100;
	}
	
	void Update () {
		if (number == 1) {
			if(textComponent.text != "---"){
				textComponent.text = "---";
			}
		}
	}

	void scaleEffect(float scl){
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",ActualScale*scl,"time",0.1f,"easetype",iTween.EaseType.easeInSine,"oncomplete","scaleActual","oncompletetarget",gameObject));
	}

	void scaleActual(){
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",ActualScale,"time",0.1f,"easetype",iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Pads to six digits by finding the first power of ten that gives a zero quotient, so 42 gives
	/// 42/100 == 0 and returns "000042".
	/// </summary>
	string stringIn00xxxFormat(int n) {
		if(n/10==0){
			return "00000"+n;
		}
		if(n/100==0){
			return "0000"+n;
		}
		if(n/1000==0){
			return "000"+n;
		}
		if(n/10000==0){
			return "00"+n;
		}
		if(n/100000==0){
			return "0"+n;
		}
		return ""+n;
	}
	
	string stringIn00xFormat(int n) {
		if(n/10==0){
			return "000"+n;
		}
		if(n/100==0){
			return "00"+n;
		}
		if(n/1000==0){
			return "0"+n;
		}
		return ""+n;
	}
}
