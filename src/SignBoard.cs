using UnityEngine;

public class SignBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GamePlay.agent.isPaused==1)return;

		// Requires GamePlay.player; moves toward -z by player speed until past z=-50.
		if(transform.position.z>-50){
			transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-GamePlay.player.speed.z);
		}else{
			Destroy(gameObject);
		}
	}
}
