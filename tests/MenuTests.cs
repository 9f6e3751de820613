/*
 * Drives the menu scenes end to end through the shared host. Each test starts a scene, feeds it
 * text commands such as frames, wait, tap and call, then asserts on PlayerPrefs keys, found UI
 * components, the loaded scene name and the sound log. Get and Loads wrap the host's object lookup
 * and scene loading. ReturnToMenuWith reloads the main menu after unlock keys are written, so the
 * menu reads them again. The constructor empties the static sound log before every test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scenes, driven through the host as a player would.</summary>
public class MenuTests : GameTest
{
	public MenuTests()
	{
		// xUnit builds a new instance for every test, so the static sound log is emptied each time
		// and a later sounds read never lists an earlier test's sounds.
		AudioSource.played.Clear();
	}

	static T Get<T>(string name)
	{
		GameObject go = Host.Runner.Find(name);
		// A null from Find fails here with the object's name, instead of a NullReferenceException
		// on GetComponent.
		Assert.True(go != null, "no active " + name);
		return go.GetComponent<T>();
	}


	/// <summary>Runs the commands and names the scene they loaded; a scene without a builder
	/// counts as loaded when the game asked for it.</summary>
	static string Loads(params string[] commands)
	{
		try { Run(commands); }
		catch (ArgumentException e) when (e.Message.Contains("not registered")) { return e.Message.Split('\'')[1]; }
		// Without that exception, the scene that actually loaded is read from the engine.
		return Engine.sceneName;
	}

	/// <summary>A first launch, then back to the main menu after the levels of those keys were unlocked.</summary>
	static void ReturnToMenuWith(params string[] unlocked)
	{
		// Start seeds the lock keys on first launch, so the unlock values must be written
		// afterwards; 0 marks a level open, against -1 for a locked one.
		Start("MainMenu");
		Run("frames 1");
		foreach (string key in unlocked) PlayerPrefs.SetInt(key, 0);
		// Going to Help and back reloads the main menu so it reads the new keys, and the 30 frames
		// let its unlock checks and alerts settle.
		Run("call GUIEvents.GoToHelp", "call GUIEvents.GoToMainMenu", "frames 30");
	}

	[Fact]
	public void FirstLaunchSeedsLocksShowsBestScorePlaysMusicAndSlidesTheTitle()
	{
		Start("MainMenu");
		Run("frames 1");
		// After one frame the title is still near the left edge; four seconds later it has slid to
		// 640.
		Assert.InRange(Get<Image>("Title").transform.position.x, 0f, 100f);
		foreach (string set in new[] { "LevelRank_", "HPLevelRank", "SCLevelRank" })
		{
			Assert.Equal(0, PlayerPrefs.GetInt(set + 1));
			// Range(2, 29) covers levels 2 to 30, all seeded -1 in every set, while level 1 alone
			// starts at 0.
			Assert.All(Enumerable.Range(2, 29), i => Assert.Equal(-1, PlayerPrefs.GetInt(set + i)));
		}
		Assert.Equal("Best: 0", Get<Text>("ShootingBest").text);
		Assert.Equal("menuMusic (loop)", Run("sounds").Trim());
		Assert.True(Shown("PoliceLock") && Shown("SmashLock") && Shown("ShootingLock"));
		Run("wait 4");
		Assert.Equal(640f, Get<Image>("Title").transform.position.x, 1);
	}

	[Fact]
	public void SecondLaunchKeepsProgress()
	{
		Start("MainMenu");
		Run("frames 1");
		PlayerPrefs.SetInt("LevelRank_2", 1);
		// Reset keeps PlayerPrefs, so the second launch must neither reseed level 2 back to -1 nor
		// unlock level 3.
		Engine.Reset();
		Start("MainMenu");
		Run("frames 1");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelRank_2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("LevelRank_3"));
	}

	[Fact]
	public void PlayRallyStoresTheNameAndOpensRacingLevels()
	{
		Start("MainMenu");
		// The typed name and GameType 1 are stored before the scene change, and the heading
		// confirms the racing list opened.
		Run("frames 1", "type PlayerName Ann", "call GUIEvents.PlayRally", "frames 1");
		Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameType"));
		Assert.Equal("LevelSelection", Engine.sceneName);
		Assert.Equal("Select Racing Mode Level", Get<Text>("Heading").text);
	}

	[Fact]
	public void FlagPickerStoresTheTappedFlag()
	{
		Start("MainMenu");
		Run("frames 1");
		// Flag 2 is the default before any tap.
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedFlag"));
		Assert.False(Shown("FlagSelector"));
		Run("tap FlagButton");
		Assert.True(Shown("FlagSelector"));
		Run("tap Flag5");
		Assert.Equal(5, PlayerPrefs.GetInt("SelectedFlag"));
		Assert.False(Shown("FlagSelector"));
		// The button's texture follows the chosen flag by name.
		Assert.Equal("flag5", Get<RawImage>("FlagButton").texture.name);
	}

	[Fact]
	public void LockedModesAndDriftShowAlerts()
	{
		Start("MainMenu");
		Run("frames 1");
		// Each alert pops up over its own button.
		foreach ((string mode, float x) in new[] { ("PlayHP", 540f), ("PlaySmashAndCrash", 740f), ("PlayShooting", 850f) })
		{
			Run("call GUIEvents." + mode);
			// With no level past the first unlocked, every mode asks for 5 more; the shared alert
			// moves to 540, 740 and 850 in turn, and the menu stays loaded.
			Assert.Equal("Complete 5 more Racing Mode \nLevels To Unlock", Get<Text>("AlertText").text.TrimEnd());
			Assert.Equal(x, Get<RectTransform>("LevelLockAlert").position.x);
			Assert.Equal("MainMenu", Engine.sceneName);
		}
		Run("call GUIEvents.PlayDrift");
		Assert.Equal("Stay tuned... Drift Mode \nCooming Soon !", Get<Text>("AlertText").text);
		Run("call GUIEvents.DisableUnlockAlert", "wait 1");
		// Dismissing scales the alert down to zero over the one-second wait.
		Assert.Equal(Vector3.zero, Get<RectTransform>("LevelLockAlert").localScale);
	}

	[Fact]
	public void ModesCountUnlockedRacingLevelsPastTheFirst()
	{
		// Only LevelRank_2 to 5 count: four racing levels past the first against the five needed
		// gives 1 more, in the singular, and the HP keys add nothing.
		ReturnToMenuWith("LevelRank_2", "LevelRank_3", "LevelRank_4", "LevelRank_5", "HPLevelRank2", "HPLevelRank3");
		Run("call GUIEvents.PlayHP");
		Assert.Equal("Complete 1 more Racing Mode \nLevel To Unlock", Get<Text>("AlertText").text.TrimEnd());
		Assert.True(Shown("PoliceLock"));
	}

	[Fact]
	public void UnlockedModesAreAnnouncedOnceEachThenOpen()
	{
		// Range(2, 5) opens levels 2 to 6, five past the first, which is enough for every mode.
		ReturnToMenuWith(Enumerable.Range(2, 5).Select(i => "LevelRank_" + i).ToArray());
		Assert.False(Shown("PoliceLock") || Shown("SmashLock") || Shown("ShootingLock"));
		// Each return trip announces the unlock again with its flag set to 1; after the three
		// trips the alert no longer appears.
		foreach (string flag in new[] { "PlayShootingMode", "PlaySmashAndCrash", "PlayPoliceCrash" })
		{
			Assert.Equal("Congrats !\n All Modes Unlocked. ", Get<Text>("AlertText").text);
			Assert.True(Shown("AlertOk"));
			Assert.Equal(1, PlayerPrefs.GetInt(flag));
			Run("call GUIEvents.DisableUnlockAlert", "call GUIEvents.GoToHelp", "call GUIEvents.GoToMainMenu", "frames 30");
		}
		Assert.False(Shown("LevelLockAlert"));

		Run("call GUIEvents.PlayHP");
		Assert.Equal("Select Police Chase Level", Get<Text>("Heading").text);
		Run("tap BackButton", "frames 1", "call GUIEvents.PlaySmashAndCrash");
		Assert.Equal("Select Crash Mode Level", Get<Text>("Heading").text);
		Run("tap BackButton", "frames 1");
		// Shooting has no level list: it loads GamePlay straight away with GameType 5 and level 1.
		Assert.Equal("GamePlay", Loads("call GUIEvents.PlayShooting"));
		Assert.Equal(5, PlayerPrefs.GetInt("GameType"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
	}

	[Fact]
	public void LevelSelectionOpensLevelOneFeedsBackOnLockedAndGoesBack()
	{
		Start("MainMenu");
		Run("frames 1", "call GUIEvents.PlayRally", "frames 1");
		Assert.Equal(Color.green, Get<Text>("Heading1").color);
		// On a fresh install level 1 shows badge0, while level 2 shows the lock texture.
		Assert.Equal("badge0", Get<ButtonResponderLevel>("Level1").lockedSet.GetComponent<RawImage>().texture.name);
		Assert.Equal("lock", Get<ButtonResponderLevel>("Level2").lockedSet.GetComponent<RawImage>().texture.name);
		// Reading sounds before the tap clears the earlier entries, so the next read lists only
		// the locked tap's checkpoint sound.
		Run("sounds", "tap Level2");
		Assert.Equal("checkpoint (one-shot)", Run("sounds").Trim());
		// A locked tap appends a LockedSet clone as the level's last child and stays on the level
		// list.
		Assert.Equal("LockedSet(Clone)", Get<Transform>("Level2").GetChild(Get<Transform>("Level2").childCount - 1).name);
		Assert.Equal("LevelSelection", Engine.sceneName);
		Run("tap Level1");
		Assert.Equal("LevelReview", Engine.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		// GoToLevels returns from the review to the list, whose back button then leads to the main
		// menu.
		Run("call LevelReview.GoToLevels", "tap BackButton");
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void FreshlyUnlockedLevelAnimatesOpen()
	{
		Start("MainMenu");
		Run("frames 1");
		// Level 1 is finished with rank 1, level 2 is just opened with 0, and FreshLevelUnlocked 2
		// asks the list to animate level 2.
		PlayerPrefs.SetInt("LevelRank_1", 1);
		PlayerPrefs.SetInt("LevelRank_2", 0);
		PlayerPrefs.SetInt("FreshLevelUnlocked", 2);
		Run("call GUIEvents.PlayRally", "frames 1", "sounds");
		Assert.NotEqual(Color.green, Get<Text>("Heading2").color);
		// A tap during the unlock animation does not open the review.
		Run("tap Level2");
		Assert.Equal("LevelSelection", Engine.sceneName);
		Run("wait 3");
		Assert.Equal("badgeHit (one-shot)\nunlockLevel (one-shot)", Run("sounds").Trim());
		Assert.Equal("badge1", Get<ButtonResponderLevel>("Level1").lockedSet.GetComponent<RawImage>().texture.name);
		Assert.Equal(Color.green, Get<Text>("Heading2").color);
		// The animation consumes the flag by resetting it to 0 and selects the new level, so the
		// next tap opens its review.
		Assert.Equal(0, PlayerPrefs.GetInt("FreshLevelUnlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		Run("tap Level2");
		Assert.Equal("LevelReview", Engine.sceneName);
	}

	[Fact]
	public void KnockOutLevelsReadTheirOwnKeys()
	{
		Start("MainMenu");
		Run("frames 1", "call GUIEvents.PlayRally", "tap BackButton", "call GUIEvents.PlayKnockOut");
		Assert.Equal("Select Knock-Out Race Level", Get<Text>("Heading").text);
		// Knock-out levels read their own key base; level 2 is playable here even though racing
		// level 2 is still locked, and starting it stores 2 under HLCheckpointLevelRank.
		Assert.Equal("CheckpointLevelRank", LevelSelection.gameTypeLevelName);
		Assert.Equal("GamePlay", Loads("tap Level2"));
		Assert.Equal(2, PlayerPrefs.GetInt("HLCheckpointLevelRank"));
	}

	[Fact]
	public void LevelReviewListsRivalsAndThePlayerThenStartsOrGoesBack()
	{
		Start("MainMenu");
		Run("frames 1", "call GUIEvents.PlayRally", "tap Level1", "frames 1");
		Assert.Equal("Level 1", Get<Text>("LevelName").text);
		LevelReview review = Get<LevelReview>("LevelReview");
		// Rows 0 to 14 hold rivals drawn from Monitor's names, none with the player's flag 2; row
		// 15 is the player, marked by a non-white strip.
		string[] rivals = review.playerNameLabels.Take(15).Select(l => l.text).ToArray();
		Assert.All(rivals, name => Assert.Contains(name, Monitor.playerNames));
		Assert.DoesNotContain("flag2", review.rwFlags.Take(15).Select(f => f.texture.name));
		Assert.Equal("You", review.playerNameLabels[15].text);
		Assert.Equal("flag2", review.rwFlags[15].texture.name);
		Assert.NotEqual(Color.white, review.imgStrips[15].color);
		Run("call LevelReview.GoToLevels");
		Assert.Equal("LevelSelection", Engine.sceneName);
		Run("tap Level1");
		Assert.Equal("GamePlay", Loads("call LevelReview.StartGame"));
	}

	[Fact]
	public void HelpAndBackKeepTheSoundBank()
	{
		Start("MainMenu");
		Run("frames 1", "call GUIEvents.GoToHelp");
		Assert.Equal("Help", Engine.sceneName);
		Assert.True(SoundBase.Instance != null);
		Run("call GUIEvents.GoToMainMenu", "frames 1");
		Assert.Equal("MainMenu", Engine.sceneName);
		// The round trip through Help leaves exactly one SoundBase, and each of the two button
		// calls adds a click after the menu music.
		Assert.Single(Engine.Objects, g => g.GetComponent<SoundBase>() != null);
		Assert.Equal("menuMusic (loop)\nclick (one-shot)\nclick (one-shot)", Run("sounds").Trim());
	}
}
