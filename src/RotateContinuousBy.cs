using UnityEngine;

public class RotateContinuousBy : MonoBehaviour {

	public Vector3 rotation;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GamePlay.agent.isPaused!=0)return;

		// With a player present, y spin is the player's forward speed times 7, replacing
		// rotation.y.
		if(GamePlay.player!=null){
			transform.Rotate(rotation.x,GamePlay.player.speed.z*7,rotation.z);
		}else{
			transform.Rotate(rotation.x,rotation.y,rotation.z);
		}
	}
}
