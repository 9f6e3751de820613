using UnityEngine;

/// <summary>
/// Subtracts deltaTime/duration from alpha each frame and destroys the object at zero. Starting
/// from alpha 1, that takes about duration seconds.
/// </summary>
public class UIFadeOut : MonoBehaviour {
	
	// this script can be attached to any element of 4.6 UI system for FADE OUT effect
	
	private UnityEngine.UI.RawImage rwImg;
	private UnityEngine.UI.Image img;
	private UnityEngine.UI.Text txt;
	
	public bool shouldRotate = true;
	public bool shouldScale;
	public float duration;
	
	// Use this for initialization
	void Start () {
		// Zero would divide by zero in the alpha step, so it defaults to 1 second.
		if(duration == 0)
			duration = 1; //defaulting
        
		rwImg = transform.GetComponent<UnityEngine.UI.RawImage>();
		img = transform.GetComponent<UnityEngine.UI.Image>();
		txt = transform.GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
		//RawImage fade
		if(rwImg != null){
			rwImg.color = new Color( rwImg.color.r, rwImg.color.g, rwImg.color.b, rwImg.color.a - Time.deltaTime * 1.0f/duration);
			if(rwImg.color.a <= 0)
				Destroy(gameObject);
		}
		
		//Image fade
		if(img != null){
			img.color = new Color( img.color.r, img.color.g, img.color.b, img.color.a - Time.deltaTime * 1.0f/duration);
			if(img.color.a <= 0)
				Destroy(gameObject);
		}
		
		//Text fade
		if(txt != null){
			txt.color = new Color( txt.color.r, txt.color.g, txt.color.b, txt.color.a - Time.deltaTime * 1.0f/duration);
		
			//Floating up
			transform.position = new Vector3(transform.position.x,transform.position.y + 1);
			if(txt.color.a <= 0)
				Destroy(gameObject);
		}
		
		if(shouldRotate == true)
			transform.Rotate(0,0,10); //rotate element
		
		if(shouldScale == true)
			transform.localScale = transform.localScale *1.008f;
			
	}
}
