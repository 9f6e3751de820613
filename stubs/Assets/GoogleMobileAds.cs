// Stand-in for the mobile-ads SDK (GoogleMobileAds.Api). There is no ad network: no rewarded
// video is ever loaded and interstitials are only counted. Only a test's own call
// (RewardedVideoAd.LoadForTest) makes a video available; showing it then rewards and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardedVideoAd
	{
		public event Action OnAdRewarded;
		public event Action OnAdClosed;

		private bool loaded;

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			if (!loaded) {
				Debug.Log ("Ads: no rewarded video loaded");
				return;
			}
			loaded = false;
			if (OnAdRewarded != null) OnAdRewarded ();
			if (OnAdClosed != null) OnAdClosed ();
		}

		/// <summary>For tests only: makes one video available, as if the network had sent it.</summary>
		public void LoadForTest ()
		{
			loaded = true;
		}
	}

	public static class InterstitialAd
	{
		/// <summary>How many interstitials were asked for; none is ever shown.</summary>
		public static int requests;

		public static void Show ()
		{
			requests++;
			Debug.Log ("Ads: interstitial requested, none loaded");
		}
	}
}
