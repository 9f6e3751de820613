using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Holds the SDK's rewarded video and wires its callbacks: a reward goes through JCBridge, and a
/// closed video raises OnRewardVideoClosed. Lives in MainMenu and is kept across scene loads.
/// </summary>
public class GoogleMobileAdsHandler : MonoBehaviour
{
	public static GoogleMobileAdsHandler instance;
	public static event Action OnRewardVideoClosed;

	public RewardedVideoAd rewardBasedVideo;

	void Awake ()
	{
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		rewardBasedVideo = new RewardedVideoAd ();
		rewardBasedVideo.OnAdRewarded += JCBridge.OnRewardVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardVideoClosed;
	}

	void HandleRewardVideoClosed ()
	{
		if (OnRewardVideoClosed != null) OnRewardVideoClosed ();
	}
}
