/*
 * Scrolls two text lines leftward as a looping ticker. Each line moves by speed units every frame,
 * so the scroll rate depends on frame rate. Once a line passes the left threshold, it jumps to
 * 1000 scaled units to the right of the other line.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingText : MonoBehaviour {
    public Text textLine1,textLine2;

    public float speed;
	// Use this for initialization
	void Start () {
        // Offsets are in a 1024-wide reference, scaled by Screen.width / 1024. On a 2048-wide
        // screen the gap is 2000 and the wrap threshold is -900.
        textLine2.transform.position=new Vector3(textLine1.transform.position.x+1000*Screen.width/1024.0f,textLine2.transform.position.y,textLine2.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
        textLine1.transform.position=new Vector3(textLine1.transform.position.x-speed,textLine1.transform.position.y,textLine1.transform.position.z);
        textLine2.transform.position=new Vector3(textLine2.transform.position.x-speed,textLine2.transform.position.y,textLine2.transform.position.z);
	    
        if(textLine1.transform.position.x<-(450*Screen.width/1024.0f))
            textLine1.transform.position=new Vector3(textLine2.transform.position.x+1000*Screen.width/1024.0f,textLine1.transform.position.y,textLine1.transform.position.z);

        if (textLine2.transform.position.x < -(450 * Screen.width / 1024.0f))
            textLine2.transform.position = new Vector3(textLine1.transform.position.x + 1000 * Screen.width / 1024.0f, textLine2.transform.position.y, textLine2.transform.position.z);
	}
}
