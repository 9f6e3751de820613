using UnityEngine;

public class CarSelector : MonoBehaviour {

	public Transform[] carPrefabs;
	public Transform[] carPrefabsHP;
	// Use this for initialization
	void Start () {
	
		// SelectedCar is 1-based. An unset pref reads 0 and falls back to the first car.
		if(PlayerPrefs.GetInt("SelectedCar") == 0) {
			PlayerPrefs.SetInt ("SelectedCar", 1);
		}
		if(PlayerPrefs.GetInt("GameType") == 1 || PlayerPrefs.GetInt("GameType") == 2 || PlayerPrefs.GetInt("GameType") == 4 || PlayerPrefs.GetInt("GameType") == 5) {
			
			Transform createdCar = (Transform)Instantiate(carPrefabs[PlayerPrefs.GetInt("SelectedCar")-1], new Vector3(0, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}
		// Type 3 uses the HP prefabs. Types not listed here spawn no car.
		if(PlayerPrefs.GetInt("GameType") == 3) {
			Transform createdCar = (Transform)Instantiate(carPrefabsHP[PlayerPrefs.GetInt("SelectedCar")-1], new Vector3(0, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}

	}
}
