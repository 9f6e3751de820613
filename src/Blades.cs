/*
 * Handles trigger hits from the player's blades on opponents. In plane mode, a hit costs the
 * opponent 100 health while the player is not knocked out. It also spawns a dash effect on the
 * player's side facing the opponent. A kill rolls the car away from the player, updates counters
 * and focuses the camera on it.
 */
using UnityEngine;

public class Blades : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {

		// This is null for colliders without an Opponent, and those colliders only get the log
		// line.
		Opponent currOpp = other.transform.GetComponent<Opponent>();
		// Once raceStatus is 2 or winFlag is 1, hits do nothing at all, not even sound.
		if(GamePlay.agent.raceStatus == 2 || GamePlay.agent.winFlag == 1) return;

		print ("***************blast enm" + other.name);
		if(currOpp != null) {
			if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE && GamePlay.player.isKnockedOut == 0) {
				
				currOpp.health = currOpp.health - 100f;

				// The effect is set half the player's collider width toward the opponent at height
				// 1 and parented so it moves with the player.
				if(GamePlay.player.transform.position.x < currOpp.transform.position.x) {
					Transform currBlast = (Transform)Instantiate(GamePlay.player.dashEffectPrefab, new Vector3(GamePlay.player.transform.position.x + GamePlay.player.transform.GetComponent<Collider>().bounds.size.x/2f, 1f, GamePlay.player.transform.position.z), Quaternion.identity);
					currBlast.parent = GamePlay.player.transform;
				}
				else {
					Transform currBlast = (Transform)Instantiate(GamePlay.player.dashEffectPrefab, new Vector3(GamePlay.player.transform.position.x - GamePlay.player.transform.GetComponent<Collider>().bounds.size.x/2f, 1f, GamePlay.player.transform.position.z), Quaternion.identity);
					currBlast.parent = GamePlay.player.transform;
				}
				// Health is clamped at zero before damageCar, and this block runs on the hit that
				// takes health to zero or below.
				if(currOpp.health <= 0)	{
					currOpp.health = 0;
					currOpp.damageCar();
					++GamePlay.agent.totalDestroyed;
					
					StartCoroutine(GamePlay.agent.showSmashedPopUp());
					
					if(GamePlay.player.transform.position.x < currOpp.transform.position.x){
						RollOn turn = other.transform.GetComponent<RollOn>();
						turn.rollRight();
					}
					else {
						RollOn turn = other.transform.GetComponent<RollOn>();
						turn.rollLeft();
					}
					GamePlay.agent.targetOpponent = other.transform;
					StartCoroutine(GamePlay.agent.focusDamagedOpponent());
				}
			}
			
			// The sound plays for any opponent hit, including outside plane mode.
			if(SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.playerHitsOpponent);
		}
	}
}
