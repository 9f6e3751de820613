/*
 * Pulses a mesh material's color back and forth between grey (100/255) and white.
 */
using UnityEngine;
public class Siren : MonoBehaviour {
	Material mat;
	int fadeDirection;
	float speed;
	// Use this for initialization
	void Start () {
		mat=(transform.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material;
		fadeDirection=-1;
		speed=25;
	}
	
	// Update is called once per frame
	void Update () {
		// Lerp only approaches its target, so each phase flips just short of it, at 101/255 and
		// 254/255.
		if(fadeDirection==-1){
			mat.color=Color.Lerp(mat.color, new Color(100f/255, 100f/255, 100f/255), Time.deltaTime*speed);
			if(mat.color.r<=101f/255f){
				fadeDirection=1;
			}
		}if(fadeDirection==1){
			mat.color=Color.Lerp(mat.color, new Color(1,1,1), Time.deltaTime*speed);
			if(mat.color.r>=254f/255f){
				fadeDirection=-1;
			}
		}
	}
}
