/*
 * Places a checkpoint along z each frame from its lap distance. Near the lap's ends it is placed
 * relative to the lap arch. Elsewhere it is placed relative to the player's distance.
 */
using UnityEngine;

public class Checkpoint : Vehicle {

	public MeshRenderer checkpointBoard;

	public override void OnStart () {
	}
	
	public override void OnUpdate () {

		// With lapLength 1000 and currDistance 900, the displacement is 100 (<300), giving z =
		// arch.z − 100. With currDistance 50, the displacement is 950 (>700), giving z = arch.z +
		// 50.
		if(GamePlay.agent.lapArch.position.z < 300f && GamePlay.agent.lapArch.position.z > 0f && whetherOnBorder()) {
			
			float tempCurrDisplacement = GamePlay.agent.lapLength - currDistance;
			if(tempCurrDisplacement < 300) {
				transform.position = new Vector3(transform.position.x, transform.position.y, GamePlay.agent.lapArch.position.z - (GamePlay.agent.lapLength - currDistance));
			}
			if(tempCurrDisplacement > GamePlay.agent.lapLength - 300) {
				transform.position = new Vector3(transform.position.x, transform.position.y, GamePlay.agent.lapArch.position.z + currDistance);
			}
		}
		else {
			transform.position = new Vector3(transform.position.x, transform.position.y, currDistance - GamePlay.player.currDistance);
		}
		// After falling 200 units behind, it reactivates its children and box colliders and turns
		// the board red.
		if(transform.position.z < -200f) {
			for(int index = 0; index < transform.childCount; ++index) {
				transform.GetChild(index).gameObject.SetActive(true);
				if(transform.GetChild(index).GetComponent<BoxCollider>() != null) {
					transform.GetChild(index).GetComponent<BoxCollider>().enabled = true;
					checkpointBoard.material.color = Color.red;
				}
			}
		}
		
	}
	
	/// <summary>
	/// True when the checkpoint lies within 300 units of either end of the lap.
	/// </summary>
	bool whetherOnBorder() {
		float tempCurrDisplacement = GamePlay.agent.lapLength - currDistance;
		if(tempCurrDisplacement > GamePlay.agent.lapLength - 300 || tempCurrDisplacement < 300) return true;
		return false;
	}
}
