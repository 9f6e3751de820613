/*
 * Asks JCBridge to play a reward video for a vehicle unlock. The static callback then stores that
 * vehicle's status as unlocked.
 */
using UnityEngine;

public class VehicleRewardVidoHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		JCBridge.vehicleNum = 0;

	}
	
	// Update is called once per frame
	void Update () {

	}


	public static void OnRewardUnlockVehicle() {
		PlayerPrefs.SetInt ("VehicleStatus" + JCBridge.requestNumber, 1);
	}

	public void WatchVideoAd() {
	
		print ("req to unlock veh " + JCBridge.vehicleNum);
		JCBridge.requestType = 2;
		// The callback reads requestNumber, so it must be set before launching.
		JCBridge.requestNumber = JCBridge.vehicleNum;
		JCBridge.requestedObjRef = transform;
		JCBridge.LaunchRewardVideoAd ();
	}
}
