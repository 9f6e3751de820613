using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The bridge to the native store and ad SDK. Scenes queue a purchase by setting inAppRequest and
/// purchaseFlag = 1; Update asks the store and answers in inAppResponse (the request when paid,
/// -1 when not), which the asking scene reads and resets with purchaseFlag. Lives in MainMenu and
/// is kept across scene loads, so a purchase queued in any scene is answered.
/// </summary>
public class JCBridge : MonoBehaviour
{
	public enum RewardVideoStatus { NotRewarded, Rewarded }

	public static int purchaseFlag, inAppRequest, inAppResponse;
	// Coin packs and the main menu's modes share request numbers 2 to 4: true while the queued
	// request is the shop's, so only the shop credits and reads its answer.
	public static bool coinPackRequest;

	// Who asked for a rewarded video: requestType 1 a level (requestNumber), 2 a vehicle.
	public static int requestType, requestNumber, vehicleNum;
	public static Transform requestedObjRef;
	public static RewardVideoStatus rewardVideoStatus;

	private static JCBridge agent;

	void Awake ()
	{
		if (agent != null && agent != this) {
			Destroy (gameObject);
			return;
		}
		agent = this;
		DontDestroyOnLoad (gameObject);
	}

	void Update ()
	{
		// A queued purchase without an answer has not been sent yet; the store answers at once.
		if (purchaseFlag == 1 && inAppResponse == 0) {
			if (InAppStore.Purchase (inAppRequest)) {
				inAppResponse = inAppRequest;
				deliver (inAppRequest);
			} else {
				inAppResponse = -1;
			}
		}
	}

	/// <summary>
	/// Gives what was paid for. Mode purchases (GUIEvents) are given by their scene from
	/// inAppResponse.
	/// </summary>
	void deliver (int request)
	{
		if (request == AdsRemover.removeAdsRequest) {
			PlayerPrefs.SetInt ("AdsRemoved", 1);
			if (AdsRemover.agent != null) AdsRemover.agent.hideRemoveAdsButton ();
		} else if (request >= 1 && request <= 4 && coinPackRequest && Shop.agent != null && Shop.agent.gameObject.activeInHierarchy) {
			Shop.agent.addThisCoinPack (request);
		}
	}

	public static void LaunchAdInterstitial ()
	{
		if (PlayerPrefs.GetInt ("AdsRemoved") == 1) return;
		InterstitialAd.Show ();
	}

	public static void LaunchRewardVideoAd ()
	{
		rewardVideoStatus = RewardVideoStatus.NotRewarded;
		if (GoogleMobileAdsHandler.instance != null && GoogleMobileAdsHandler.instance.rewardBasedVideo.IsLoaded ()) {
			GoogleMobileAdsHandler.instance.rewardBasedVideo.Show ();
		} else {
			Debug.Log ("No reward video loaded");
		}
	}

	/// <summary>
	/// Called when a video was watched through: hands the reward to whoever asked. RaceComplete
	/// also asks with requestType 1, but reads rewardVideoStatus itself when the video closes.
	/// </summary>
	public static void OnRewardVideoRewarded ()
	{
		rewardVideoStatus = RewardVideoStatus.Rewarded;
		Debug.Log ("Rewarded: type " + requestType + " number " + requestNumber);
		if (requestType == 1) {
			ButtonResponderLevel level = requestedObjRef != null ? requestedObjRef.GetComponent<ButtonResponderLevel> () : null;
			if (level != null) level.OnRewaredAdUnlockLevel ();
		} else if (requestType == 2) {
			VehicleRewardVidoHandler.OnRewardUnlockVehicle ();
		}
	}
}
