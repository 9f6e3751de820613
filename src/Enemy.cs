using UnityEngine;

public class Enemy : MonoBehaviour {

	public Transform shadow;
	public float fullStrength;
	public float currStrength;
	public float overtakeFlag;
	public int dashFlag = 0;

	// Use this for initialization
	void Start () {
		setFullStrength();
	}
	
	// Update is called once per frame
	void Update () {
		// While firing in a running race, the car carrying the pointer loses strength faster at
		// each weapon level.
		if(Monitor.shouldFire && GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN && GamePlay.agent.raceStatus == 1 && transform.GetComponent<Opponent>().pointer.gameObject.activeSelf) {
			currStrength -= (Monitor.currentPower + 1) * 60 * Time.deltaTime;
		}
		if(currStrength <= 0) {
			// Strength is reset first so destroy doesn't run again next frame.
			currStrength = 1000;			
			destroy();
		}
	}

	public void destroy() {

		if(transform.position.x > 0) {
			RollOn turn = transform.GetComponent<RollOn>();
			turn.rollRight();
		}
		else {
			RollOn turn = transform.GetComponent<RollOn>();
			turn.rollLeft();
		}
		dashFlag = 1;
		if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			// In type 5 each kill scores current power plus one, so power 2 gives 3.
			GamePlay.agent.shootingScore += Monitor.currentPower + 1;
			++GamePlay.agent.seriesDestroyedCount;


			transform.GetComponent<Opponent>().checkPointer();

		}


	}

	/// <summary>
	/// Clears dashFlag and restores strength, which revives a destroyed enemy.
	/// </summary>
	public void setFullStrength() {
		shadow.gameObject.SetActive(true);
		currStrength = fullStrength;
		dashFlag = 0;
	}

	public void makeOvertakable() {
		overtakeFlag = 1;
	}
	public void overtaken() {
		overtakeFlag = 0;
	}
}
