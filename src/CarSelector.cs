/*
 * Spawns the selected car at the origin when the scene starts, choosing the prefab array by the
 * stored game type.
 */
using UnityEngine;

public class CarSelector : MonoBehaviour {

	public Transform[] carPrefabs;
	public Transform[] carPrefabsHP;
	// Use this for initialization
	void Start () {
	
		// An unset key reads as 0, so it defaults to car 1, which is index 0.
		if(PlayerPrefs.GetInt("SelectedCar") == 0) {
			PlayerPrefs.SetInt ("SelectedCar", 1);
		}
		// Any game type not listed here or as COP spawns no car.
		if(PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.CRIMINAL || PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.TIME || PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.PLANE || PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.OUTRUN) {
			
			Transform createdCar = (Transform)Instantiate(carPrefabs[PlayerPrefs.GetInt("SelectedCar")-1], new Vector3(0, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}
		if(PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.COP) {
			// COP mode uses the HP prefab array with the same index.
			Transform createdCar = (Transform)Instantiate(carPrefabsHP[PlayerPrefs.GetInt("SelectedCar")-1], new Vector3(0, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}

	}
}
