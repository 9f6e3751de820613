using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles enabled on whichever RawImage, Image and Text sit on this object, once per interval of
/// scaled game time.
/// </summary>
public class UIBlink : MonoBehaviour {

	// this script can be attached to any element of 4.6 UI system for blinking effect
	
	private RawImage rwImg;
	private Image img;
	private Text txt;
	
	public float interval;
	float nextFrame;
	
	void Awake(){
		rwImg = transform.GetComponent<RawImage>();
		img = transform.GetComponent<Image>();
		txt = transform.GetComponent<Text>();
	}
	
	// Use this for initialization
	void Start () {
		// An interval of zero would toggle every frame, so zero falls back to 0.5 s.
		if(interval == 0)
			interval = 0.5f; //defaulting
	}
	
	// Update is called once per frame
	void Update () {
		//Timewise, blinking the objects UI elements needs cheking 
		if(Time.time > nextFrame){
			// The next toggle is timed from now rather than from the missed deadline, so a slow
			// frame shifts the rhythm later.
			nextFrame = Time.time + interval;
			
			//RawImage blink
			if(rwImg != null){
				if(rwImg.enabled)
					rwImg.enabled = false;
				else if(rwImg.enabled != true)
					rwImg.enabled = true;
			}
			
			//Image blink
			if(img != null){
				if(img.enabled)
					img.enabled = false;
				else if(img.enabled != true)
					img.enabled = true;
			}
			
			//Text blink
			if(txt != null){
				if(txt.enabled)
					txt.enabled = false;
				else if(txt.enabled != true)
					txt.enabled = true;
			}
		}
		
	}
}
