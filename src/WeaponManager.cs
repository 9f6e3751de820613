/*
 * In outrun games, shows the weapon object that matches Monitor.currentPower each frame and hides
 * the previous one. MoveDown is a coroutine that drops a new car into place with a camera shake,
 * lowers and hides an old one, and spawns an effect that lasts 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour {
	
	public Transform[] weapons;
	int currentWeapon = 0;
	public int targetWeapon;
	
	public static Transform currentCar;
	Transform targetCar;
	
	public Transform effect;
	
	int FirstTimeFlag;
	
	public static WeaponManager agent;
	
	// Use this for initialization
	void Awake(){
		agent = this;
	}
	
	void Start () {
		FirstTimeFlag = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Weapons are numbered from 1 here: power 2 gives targetWeapon 3, which is weapons[2].
		targetWeapon = Monitor.currentPower + 1;
		
		if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN && currentWeapon != targetWeapon){
			
			// On the first switch no weapon is tracked yet, so weapons[0] is hidden in its place.
			if(currentWeapon == 0)
				currentWeapon = 1;
			
			weapons[currentWeapon-1].gameObject.SetActive(false);
			weapons[targetWeapon-1].gameObject.SetActive(true);
			currentWeapon = targetWeapon;
		}
	}
	
	/*
	 * TEAM has decided to avoid this effect as it is already in use in USERCAR. HENCE deprecated.
	 */
	private IEnumerator MoveDown(Transform oldCar, Transform newCar){
		
		Hashtable ht = new Hashtable();
		ht.Add("x", 0.35f);
        ht.Add("y", 0.35f);
		ht.Add("time", 0.25f);
		
		newCar.gameObject.SetActive(true);
		
		Vector3 actualPosition = newCar.transform.localPosition;
		// Starts the new car 35 units above its resting local height, with x and z set to 0,
		// before tweening it down.
		newCar.transform.localPosition = new Vector3(0,actualPosition.y + 35,0);
		iTween.MoveTo(newCar.gameObject,iTween.Hash("position", actualPosition,  "time", 0.3f, "isLocal", true));
		iTween.ShakePosition(Camera.main.gameObject, ht);
		yield return new WaitForSeconds(0.25F);
		
		if(oldCar != null){

			Vector3 oldCarActualPosition = oldCar.transform.localPosition;
			iTween.MoveTo(oldCar.gameObject,iTween.Hash("position", new Vector3(0,oldCarActualPosition.y - 5,0),  "time", 0.15f, "isLocal", true));
			yield return new WaitForSeconds(0.15f);
			oldCar.gameObject.SetActive(false);
			// Only y is restored, so the hidden car is back at its old height when it is shown
			// again.
			oldCar.transform.localPosition = new Vector3(oldCar.transform.localPosition.x,oldCarActualPosition.y,oldCar.transform.localPosition.z);
		}
		Transform eff = Instantiate(effect,newCar.position,Quaternion.identity) as Transform;
		Destroy(eff.gameObject,0.2F);
	}
}
