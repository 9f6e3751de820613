/*
 * Keeps a pickup group on the track using the same lap-relative z mapping as the opponents, and
 * switches all of its children back on once it falls more than 200 units behind. On start it
 * removes leading Fuel children in COP, and leading Fuel or Nitro children in PLANE and OUTRUN.
 * Each loop stops at the first child with any other tag.
 */
using UnityEngine;

public class PickUpItem : Vehicle
{
	// Use this for initialization
	
	public override void OnStart ()
	{
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			// Destroy takes effect at the end of the frame, so childCount and the indices stay
			// stable during the loop. SetActive(false) hides the child immediately.
			for (int i=0; i<transform.childCount; i++) {
				if(transform.GetChild(i).tag=="Fuel"){
					transform.GetChild(i).gameObject.SetActive(false);
					Destroy(transform.GetChild(i).gameObject);
				}else{break;}
			}
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			for (int i=0; i<transform.childCount; i++) {
				if(transform.GetChild(i).tag=="Fuel" || transform.GetChild(i).tag=="Nitro"){
					transform.GetChild(i).gameObject.SetActive(false);
					Destroy(transform.GetChild(i).gameObject);
				}else{break;}
			}
		}
	}
	
	// Update is called once per frame
	public override void OnUpdate ()
	{
		//set Current distance
		if (GamePlay.agent.lapArch.position.z < 300) {
			if (GamePlay.agent.lapArch.position.z > 0 && whetherOnBorder()) {
				float btwDis=GamePlay.agent.lapLength-currDistance;
				if(btwDis<300){
					transform.position=new Vector3(transform.position.x,transform.position.y,GamePlay.agent.lapArch.position.z-(GamePlay.agent.lapLength-currDistance));
				}
				if(btwDis>GamePlay.agent.lapLength-300){
					transform.position=new Vector3(transform.position.x,transform.position.y,GamePlay.agent.lapArch.position.z+currDistance);
				}
			}else{
				transform.position=new Vector3(transform.position.x,transform.position.y,currDistance-GamePlay.player.currDistance);
			}
		} else {
			transform.position=new Vector3(transform.position.x,transform.position.y,currDistance-GamePlay.player.currDistance);
		}
		
		//Switch on again before start
		if (transform.position.z < -200) {

			for (int i=0; i<transform.childCount; i++) {
				transform.GetChild(i).gameObject.SetActive(true);
				if(transform.GetChild(i).GetComponent<BoxCollider>()!=null){
					transform.GetChild(i).GetComponent<BoxCollider>().enabled=true;
				}
			}
		}
	}

	/// <summary>
	/// Duplicates Opponent's lap-boundary test: true within 300 units of either end of the lap.
	/// </summary>
	private bool whetherOnBorder(){
		float btwDis=GamePlay.agent.lapLength-currDistance;
		if(btwDis>GamePlay.agent.lapLength-300||btwDis<300){
			return true;
		}
		return false;
	}
}
