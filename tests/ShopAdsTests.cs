/*
 * Exercises purchases, ads, haptics and social calls from the player's side. Tests reach the main
 * menu with Menu, play a rally through Race, Crash and Finish, and check PlayerPrefs, labels, the
 * log and the counters on the ad and haptic types. Static flags on InAppStore and JCBridge decide
 * whether a purchase is paid and carry requests between calls, so the constructor clears the
 * counters and Dispose returns the flags to unpaid. Race must follow Menu, and Crash and Finish
 * need a running race.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Shop, remove ads, mode purchase, interstitials, rewarded videos, leaderboards,
/// haptics and more apps, through the store and ad stand-ins; then the rules they rest on.</summary>
public class ShopAdsTests : GameTest, IDisposable
{
	public ShopAdsTests()
	{
		// Every test starts with an empty sound log, no recorded haptics and no interstitial
		// requests counted.
		AudioSource.played.Clear();
		iOSHapticFeedback.Instance.triggered.Clear();
		InterstitialAd.requests = 0;
	}

	/// <summary>Stand-ins back to unpaid, and no purchase left queued for the next test.</summary>
	public new void Dispose()
	{
		// Because the class lists IDisposable again, xUnit's interface call reaches this new
		// method, which clears paid mode and every pending bridge value before the base cleanup
		// runs.
		InAppStore.payForTest = false;
		JCBridge.purchaseFlag = JCBridge.inAppRequest = JCBridge.inAppResponse = 0;
		base.Dispose();
	}


	static void Menu()
	{
		Start("MainMenu");
		Run("frames 1");
	}

	/// <summary>From the main menu to a rally on level 1, up to the end of the countdown.</summary>
	static void Race()
	{
		PlayerPrefs.SetInt("SelectedFlag", 3);
		// The short wait lets the level list load before the tap, and 4.1 seconds outlast the
		// countdown so the car can be driven.
		Run("call GUIEvents.PlayRally", "wait 1", "tap Level1", "call LevelReview.StartGame", "wait 4.1");
		Assert.Equal("GamePlay", Engine.sceneName);
	}

	/// <summary>
	/// Full throttle while steering left for four seconds drives the car into a wall; the steering
	/// is then centred.
	/// </summary>
	static void Crash() { Run("axis Vertical 1", "axis Horizontal -1", "wait 4", "axis Horizontal 0"); }

	static void Finish()
	{
		// Setting the player 4 past the last lap's end, and the agent's next lap end one lap
		// further, ends the race at once: with 3 laps of 100, distance is 304 and nextLapEnd is
		// 400.
		GamePlay.player.distance = GamePlay.agent.lapLength * GamePlay.agent.totalLaps + 4;
		GamePlay.agent.nextLapEnd = GamePlay.agent.lapLength * (GamePlay.agent.totalLaps + 1);
		// Three frames let the race see the finish and show its results.
		Run("frames 3");
	}

	[Fact]
	public void ShopShowsThePacksAndAnUnpaidPackLeavesTheCoins()
	{
		PlayerPrefs.SetInt("TotalCoins", 70);
		Menu();
		Assert.Equal(new[] { "1350 for", "3000 for", "5000 for", "8000 for" }, Enumerable.Range(1, 4).Select(i => Text("Pack" + i + "Coins")));
		Assert.Equal("70", Text("TotalCoins"));
		Assert.False(Shown("PurchaseBg"));
		// An unpaid request logs at once and shows the purchase backdrop; the failure arrives on
		// the next frame, hiding the backdrop and leaving the 70 coins untouched.
		Assert.Contains("Store: product 2 not paid", Logged("tap ShopButton2"));
		Assert.True(Shown("PurchaseBg"));
		Assert.Contains("purchase unsuccesful...", Logged("frames 1"));
		Assert.False(Shown("PurchaseBg"));
		Assert.Equal(70, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("70", Text("TotalCoins"));
		// The store's callback is no button: the host refuses it.
		Assert.Contains("callback", Run("call Shop.addThisCoinPack 4"));
		Assert.Equal(70, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void APaidPackAddsItsCoinsOnceWithLabelAndSound()
	{
		PlayerPrefs.SetInt("TotalCoins", 70);
		Menu();
		InAppStore.payForTest = true;
		Run("sounds", "tap ShopButton4", "frames 5");
		// Pack 4 adds 8000 to 70 only once, even though five frames pass after the tap.
		Assert.Equal(8070, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("8070", Text("TotalCoins"));
		Assert.Equal("click (one-shot)\npurchaseSuccessful (one-shot)", Run("sounds").Trim());
		Assert.False(Shown("PurchaseBg"));
	}

	[Fact]
	public void RemoveAdsUnpaidChangesNothingPaidHidesTheButtonForGood()
	{
		Start("MainMenu", true);
		Run("frames 1", "call GUIEvents.PlayRally", "frames 1");
		// The classic level strip shows the button and lifts the moving text.
		Assert.True(Shown("RemoveAdsButton"));
		// The height 720 * 0.12 = 86.4 is checked to two decimals.
		Assert.Equal(720 * 0.12f, Host.Runner.Find("MovingText").transform.position.y, 2);
		Run("tap BackButton", "frames 1");
		// ShopButton5 is the remove-ads product; unpaid, the flag stays 0 and both the button and
		// the moving text stay shown.
		Assert.Contains("remove ads purchase unsuccesful...", Logged("tap ShopButton5", "frames 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdsRemoved"));
		Assert.True(Shown("RemoveAdsButton") && Shown("MovingText"));
		InAppStore.payForTest = true;
		Run("tap ShopButton5", "frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
		Assert.False(Shown("RemoveAdsButton") || Shown("MovingText"));
		// Reopening the level list proves the hidden button is not shown again.
		Run("call GUIEvents.PlayRally", "frames 1");
		Assert.False(Shown("RemoveAdsButton"));
	}

	[Fact]
	public void ALockedModeBoughtUnpaidStaysLockedPaidResponsesTwoAndThreeUnlock()
	{
		Menu();
		Run("call GUIEvents.PlaySmashAndCrash");
		// After the Smash alert, UnlockGameMode 0 goes to the store; unpaid, it logs a failure and
		// the lock stays.
		Assert.Contains("purchase unsuccesful...", Logged("call GUIEvents.UnlockGameMode 0", "frames 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShootingBestScore"));
		Assert.True(Shown("SmashLock"));
		InAppStore.payForTest = true;
		Run("call GUIEvents.UnlockGameMode 0", "frames 1");
		// A paid response writes 20 to ShootingBestScore.
		Assert.Equal(20, PlayerPrefs.GetInt("ShootingBestScore"));
		// A mode shares its number with a coin pack, but only the shop's own request is credited.
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
		Run("call GUIEvents.DisableUnlockAlert", "wait 1", "call GUIEvents.PlayHP", "call GUIEvents.UnlockGameMode 0", "frames 1");
		GUIEvents events = Host.Runner.Find("GUIEvents").GetComponent<GUIEvents>();
		// The private field is read by reflection right after the police request, and it holds 5
		// before the next frame runs.
		Assert.Equal(5, typeof(GUIEvents).GetField("pref_PlayPoliceCrash", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(events));
		Run("frames 1");
		Assert.False(Shown("PurchaseBg"));
	}

	[Fact]
	public void InterstitialsAreAskedOnPauseCrashAndResultsUntilAdsAreRemoved()
	{
		// Both passes restart with a reset engine and empty prefs, so only AdsRemoved differs
		// between them.
		foreach (int removed in new[] { 0, 1 })
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			InterstitialAd.requests = 0;
			iOSHapticFeedback.Instance.triggered.Clear();
			PlayerPrefs.SetInt("AdsRemoved", removed);
			Menu();
			Race();
			Run("tap Pause");
			Assert.Equal(removed == 0, Shown("RemoveAdsButton"));
			Run("tap Resume", "frames 1");
			Crash();
			Assert.Equal(removed == 0, Shown("RemoveAdsButton"));
			Run("call CrashedAlert.ResumeGame", "wait 1");
			Finish();
			Assert.Equal("You Won!", Text("Header"));
			// With ads on, the pause, the crash and the results each ask for an interstitial,
			// three in all; with ads removed, none is asked.
			Assert.Equal(removed == 0 ? 3 : 0, InterstitialAd.requests);
			// The haptic engine felt the wall and the finish.
			Assert.Contains(iOSHapticFeedback.iOSFeedbackType.ImpactHeavy, iOSHapticFeedback.Instance.triggered);
			Assert.Equal(iOSHapticFeedback.iOSFeedbackType.Success, iOSHapticFeedback.Instance.triggered.Last());
		}
	}

	[Fact]
	public void ALevelVideoNeedsThePreviousLevelAndALoadedVideo()
	{
		Menu();
		Run("call GUIEvents.PlayRally", "frames 1");
		ButtonResponderLevel level2 = Host.Runner.Find("Level2").GetComponent<ButtonResponderLevel>();
		// Level 3 cannot be opened by video while level 2 is locked, so an alert asks for level 2
		// first.
		Host.Runner.Find("Level3").GetComponent<ButtonResponderLevel>().WatchVideoAd();
		Run("frames 1");
		Assert.Equal("Please Unlock\nLevel 2 First.", Text("AlertText"));
		// Level 2 fails without a loaded video and stays -1; once a video is loaded, watching
		// opens the level, turns its heading green and uses up the video.
		Assert.Contains("No reward video loaded", Logged(level2.WatchVideoAd));
		Assert.Equal(-1, PlayerPrefs.GetInt("LevelRank_2"));
		GoogleMobileAdsHandler.instance.rewardBasedVideo.LoadForTest();
		level2.WatchVideoAd();
		Assert.Equal(0, PlayerPrefs.GetInt("LevelRank_2"));
		Assert.Equal(Color.green, Host.Runner.Find("Heading2").GetComponent<Text>().color);
		Assert.False(GoogleMobileAdsHandler.instance.rewardBasedVideo.IsLoaded());
	}

	[Fact]
	public void ResultsOfferAVideoWhenOneIsLoadedAndItsRewardOpensTheNextLevel()
	{
		PlayerPrefs.SetFloat("BestTime_1", 50);
		Menu();
		Race();
		GoogleMobileAdsHandler.instance.rewardBasedVideo.LoadForTest();
		Run("axis Vertical 1", "wait 1");
		// Nearly empty fuel at a crawl lets the car run dry within two seconds, which ends the
		// race as disqualified.
		GamePlay.agent.fuel = 0.01f;
		GamePlay.player.speed.z = 0.1f;
		Run("wait 2");
		Assert.Equal("Disqualified!", Text("Header"));
		Assert.True(Shown("WatchVideoButton"));
		// The reward opens level 2, flags it for the unlock animation and returns to the level
		// list.
		Run("call RaceComplete.WatchVideoAd");
		Assert.Equal(0, PlayerPrefs.GetInt("LevelRank_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("FreshLevelUnlocked"));
		Assert.Equal("LevelSelection", Engine.sceneName);
		// The run out of fuel set no time, so the best time stays.
		Assert.Equal(50, PlayerPrefs.GetFloat("BestTime_1"));
	}

	[Fact]
	public void AVehicleVideoUnlocksTheVehicleOnlyWhenWatched()
	{
		Menu();
		Application.LoadLevel("VehicleSelection");
		Run("frames 2");
		// The vehicle number is set on the bridge first; with no video loaded, the call leaves
		// VehicleStatus4 at 0.
		JCBridge.vehicleNum = 4;
		Run("call VehicleRewardVidoHandler.WatchVideoAd");
		Assert.Equal(0, PlayerPrefs.GetInt("VehicleStatus4"));
		GoogleMobileAdsHandler.instance.rewardBasedVideo.LoadForTest();
		Run("call VehicleRewardVidoHandler.WatchVideoAd");
		Assert.Equal(1, PlayerPrefs.GetInt("VehicleStatus4"));
	}

	[Fact]
	public void LeaderboardsAreUnavailableAndMoreAppsOpensItsAddress()
	{
		Menu();
		string log = Logged("call GUIEvents.LaunchLeaderboards", "call MoreApps_Invoke.OpenMoreAppsURL");
		// Without sign-in, the leaderboard call only logs that it is unavailable, and the
		// more-apps call logs the address it opens.
		Assert.False(LocalGCManager.IsAuthenticated);
		Assert.Contains("Social: the leaderboard is unavailable", log);
		Assert.Contains("OpenURL: https://moreapps.example/developer", log);
	}

	[Fact]
	public void ShopClicksDoNothingWhileAnAlertIsUp()
	{
		Menu();
		// Opening levels 2 to 6 and then returning to the menu raises the all-modes alert.
		foreach (int i in Enumerable.Range(2, 5)) PlayerPrefs.SetInt("LevelRank_" + i, 0);
		Run("call GUIEvents.GoToHelp", "call GUIEvents.GoToMainMenu", "frames 30");
		Assert.True(Shown("AlertOk"));
		// While the alert is up, neither shop button reaches the store; once it is dismissed,
		// product 1 does.
		Assert.DoesNotContain("Store:", Logged("tap ShopButton1", "tap ShopButton5", "frames 1"));
		Run("call GUIEvents.DisableUnlockAlert");
		Assert.Contains("Store: product 1", Logged("tap ShopButton1", "frames 1"));
	}

	[Fact]
	public void ARewardGoesToTheRequesterByRequestType()
	{
		Menu();
		Run("call GUIEvents.PlayRally", "frames 1");
		// Type 2 routes the reward to vehicle 5, even though the object reference points at
		// Level4, which stays locked at -1.
		JCBridge.requestType = 2;
		JCBridge.requestNumber = 5;
		JCBridge.requestedObjRef = Host.Runner.Find("Level4").transform;
		JCBridge.OnRewardVideoRewarded();
		Assert.Equal(1, PlayerPrefs.GetInt("VehicleStatus5"));
		Assert.Equal(-1, PlayerPrefs.GetInt("LevelRank_4"));
		// Type 1 routes the same reward to the referenced level: Level4 opens with 0, and vehicle
		// 4 is left untouched.
		JCBridge.requestType = 1;
		JCBridge.OnRewardVideoRewarded();
		Assert.Equal(0, PlayerPrefs.GetInt("LevelRank_4"));
		Assert.Equal(0, PlayerPrefs.GetInt("VehicleStatus" + 4));
		Assert.Equal(JCBridge.RewardVideoStatus.Rewarded, JCBridge.rewardVideoStatus);
	}
}
