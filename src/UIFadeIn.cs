using UnityEngine;

/// <summary>
/// Starts every found component transparent, then adds deltaTime/duration to alpha each frame.
/// Duration 2 gives 0.5 alpha per second, which is fully opaque after about 2 s.
/// </summary>
public class UIFadeIn : MonoBehaviour {
	
	// this script can be attached to any element of 4.6 UI system for FADE IN effect
	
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
			duration = 1;
			
		rwImg = transform.GetComponent<UnityEngine.UI.RawImage>();
		img = transform.GetComponent<UnityEngine.UI.Image>();
		txt = transform.GetComponent<UnityEngine.UI.Text>();
		
		//start the elements fully transparent
		if(rwImg != null)
			rwImg.color = new Color( rwImg.color.r, rwImg.color.g, rwImg.color.b, 0.0f);
		        
		if(img != null)
			img.color = new Color( img.color.r, img.color.g, img.color.b, 0.0f);
		
		if(txt != null)
			txt.color = new Color( txt.color.r, txt.color.g, txt.color.b, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
		//RawImage fade
		if(rwImg != null){
			rwImg.color = new Color( rwImg.color.r, rwImg.color.g, rwImg.color.b, rwImg.color.a + Time.deltaTime * 1.0f/duration);
		}
		
		//Image fade
		if(img != null){
			img.color = new Color( img.color.r, img.color.g, img.color.b, img.color.a + Time.deltaTime * 1.0f/duration);
		}
		
		//Text fade
		if(txt != null){
			txt.color = new Color( txt.color.r, txt.color.g, txt.color.b, txt.color.a + Time.deltaTime * 1.0f/duration);
		
			//Floating up
			transform.position = new Vector3(transform.position.x,transform.position.y + 1);
		}
		
		if(shouldRotate == true)
			transform.Rotate(0,0,10); //rotate element
		
		if(shouldScale == true)
			transform.localScale = transform.localScale *1.03f;
	}
}
