/*
 * Blinks a UI Text by flipping its enabled flag each time scaled game time passes the next
 * deadline, every interval seconds. An interval left at zero becomes 0.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour {

	public float interval;
	float nextFrame;

	void Awake(){
	}

	void Start () {
		if (interval == 0) {
			interval = 0.5f;		
		}
	}

	void Update () {
		if (Time.time > nextFrame) {
			nextFrame = Time.time + interval;
			if(transform.GetComponent<Text>().enabled){
				transform.GetComponent<Text>().enabled = false;
			}
			else if(!transform.GetComponent<Text>().enabled){
				transform.GetComponent<Text>().enabled = true;
			}
		}
	}
}
