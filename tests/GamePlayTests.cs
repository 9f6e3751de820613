/*
 * Plays races in the GamePlay scene through the shared host. Run feeds it script steps such as
 * "wait", "frames", "axis", "hold", "tap" and "call". The checks read label text through Text and
 * visibility through Shown, and they also read the live GamePlay.agent, GamePlay.player and
 * MapManager.agent objects, PlayerPrefs and Engine.Exceptions. StartRace comes first because it
 * writes the level ranks that the results screens then update. DriveTo and Finish skip the
 * driving: they move the player, the lap arch and the next lap end together, then run a few frames
 * at full speed, so gates, pickups and the finish line fire as they would on a real pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The races in the GamePlay scene, started as LevelReview leaves them: rally and knock-out,
/// crash alert, pause, both results screens, then the rules they rest on.</summary>
public class GamePlayTests : GameTest
{
	/// <summary>The preferences the menus leave for a race, then the scene, up to the end of the countdown.</summary>
	static void StartRace(int gameType, int level = 1, bool classic = false)
	{
		// The level counts as played but unranked (0), and the next level starts at -1. A win must
		// then raise LevelRank_2 to 0, and a disqualification must leave it at -1.
		PlayerPrefs.SetInt("LevelRank_" + level, 0);
		PlayerPrefs.SetInt("LevelRank_" + (level + 1), -1);
		StartGamePlay(gameType, level, classic);
		// 4.1 seconds outlasts the 3, 2, 1, GO! countdown, so the race is running (raceStatus 1)
		// when the test starts.
		Run("wait 4.1");
	}


	/// <summary>Puts the player just short of the distance, with the lap arch at the next lap end, and
	/// drives over it.</summary>
	static void DriveTo(float distance, int frames = 3)
	{
		// next is the first lap end at or beyond distance - 1. With a lap of 4200 and a distance
		// of 100: (99 / 4200 + 1) * 4200 = 4200, so the arch stands 4101 ahead and nextLapEnd
		// becomes 8400.
		int lap = GamePlay.agent.lapLength, next = ((int)(distance - 1) / lap + 1) * lap;
		// The player starts one unit short, so the mark itself is crossed during the frames that
		// follow.
		GamePlay.player.distance = distance - 1;
		GamePlay.agent.lapArch.position = new Vector3(0, 0, next - GamePlay.player.distance);
		GamePlay.agent.nextLapEnd = next + lap;
		// Full speed from the first frame, with the throttle held, so the few frames are enough to
		// cross the mark.
		GamePlay.player.speed.z = GamePlay.player.maxSpeed;
		Run("axis Vertical 1", "frames " + frames);
	}

	/// <summary>
	/// The mark lies 5 past the race length, for example 4200 * 2 + 5 = 8405, so the finish line is
	/// crossed within the four frames.
	/// </summary>
	static void Finish() { DriveTo(GamePlay.agent.lapLength * GamePlay.agent.totalLaps + 5, 4); }

	[Fact]
	public void RallyCountsDownThenDrivesWithTheHud()
	{
		StartGamePlay(1, 1);
		// The accelerate button has a pressed texture but no RawImage to show it on.
		Host.Runner.Find("Accelerate").GetComponent<ButtonResponder_Controls>().heldTexture = Host.Scenes.Asset<Texture>("pressed");
		string count = "";
		// 250 frames at a sixtieth of a second is about 4.2 seconds, enough to see the whole
		// countdown.
		for (int f = 0; f < 250; f++)
		{
			Run("frames 1");
			string now = Text("CountDown");
			// Empty frames are skipped, and EndsWith keeps a value held over several frames from
			// being recorded twice.
			if (now != null && now != "" && !count.EndsWith(now + ",")) count += now + ",";
		}
		Assert.Equal("3,2,1,GO!,", count);
		Assert.Equal(1, GamePlay.agent.raceStatus);
		Assert.Equal("LAP: 1/2", Text("Lap"));
		// At the start the player is ranked last of the sixteen cars.
		Assert.Equal("16", Text("Rank"));

		Run("hold Accelerate", "wait 3");
		Assert.True(GamePlay.player.speed.z > 0.5f);
		Assert.True(GamePlay.agent.fuel < 105);
		// The distance label may trail the player's live distance by up to 3.
		Assert.InRange(int.Parse(Text("Distance").Split(' ')[0]), (int)GamePlay.player.distance - 3, (int)GamePlay.player.distance);
		Assert.Equal(GamePlay.player.rank + "", Text("Rank"));
		Assert.NotEqual(Vector2.zero, MapManager.agent.playerPoint.anchoredPosition);
		Assert.True(GamePlay.agent.signBoardsParent.transform.childCount > 0);
		Assert.Contains("Ace", Enumerable.Range(1, 6).Select(r => Text("PalletName" + r)));
		Assert.Empty(Engine.Exceptions);

		// The third bend starts on the last waypoints and ends past the lap seam, on the next lap.
		MapManager.agent.loadNextBend();
		MapManager.agent.loadNextBend();
		Assert.True(GamePlay.agent.bendEndDistance > GamePlay.agent.bendStartDistance);
	}

	[Fact]
	public void SteeringIntoTheBorderShowsTheCrashAlertWhoseButtonsWork()
	{
		StartRace(1);
		Run("axis Vertical 1", "axis Horizontal -1", "wait 4");
		// Full left steer for four seconds reaches the left border, which sets the flag to -1.
		Assert.Equal(-1, Player.sideHitFlag);
		Assert.Equal("Crashed!", Text("CrashTitle"));
		float distance = GamePlay.player.distance;
		Run("axis Horizontal 0", "frames 10");
		// While the crash alert is up, the car does not move.
		Assert.Equal(distance, GamePlay.player.distance);

		Run("call CrashedAlert.ResumeGame", "wait 1");
		Assert.False(Shown("CrashAlert"));
		Assert.Equal(0, Player.sideHitFlag);
		// Resuming puts the car back in the middle of the road and lets it drive on.
		Assert.Equal(0f, GamePlay.player.transform.position.x);
		Assert.True(GamePlay.player.distance > distance);

		Run("call CrashedAlert.RestartGame", "frames 1");
		Assert.Equal("GamePlay", Engine.sceneName);
		// A restart reloads the scene, so the countdown runs again and the race has not started.
		Assert.Equal(0, GamePlay.agent.raceStatus);
		Assert.Empty(Engine.Exceptions);
		Run("call CrashedAlert.OnLevelSelection");
		Assert.Equal("LevelSelection", Engine.sceneName);
	}

	[Fact]
	public void PauseStopsTheRaceAndResumeGoesOn()
	{
		StartRace(1);
		Run("axis Vertical 1", "wait 1", "tap Pause");
		Assert.Equal(1, GamePlay.agent.isPaused);
		Assert.True(Shown("BlackBackground"));
		float distance = GamePlay.player.distance, time = GamePlay.agent.gameTime;
		Run("wait 1");
		Assert.Equal(distance, GamePlay.player.distance);
		// The pause freezes both the race clock and the car.
		Assert.Equal(time, GamePlay.agent.gameTime);

		Run("tap Resume", "wait 1");
		Assert.Equal(0, GamePlay.agent.isPaused);
		Assert.False(Shown("BlackBackground"));
		Assert.True(GamePlay.player.distance > distance);
		// The pause button's spring back, frozen by the pause, has played out.
		Assert.Equal(Vector3.one, Host.Runner.Find("Pause").transform.localScale);
	}

	[Fact]
	public void FinishingFirstShowsTheResultsAndUnlocksTheNextLevel()
	{
		StartRace(1);
		Finish();
		Run("frames 2");
		Assert.False(Shown("HUD"));
		Assert.Equal("You Won!", Text("Header"));
		Assert.Equal("Level 1", Text("LevelLabel"));
		Assert.Equal("1/16", Text("Position"));
		Assert.Equal("Ace", Text("Name1"));
		// All sixteen result rows show different names.
		Assert.Equal(16, Enumerable.Range(1, 16).Select(i => Text("Name" + i)).Distinct().Count());
		Assert.Equal(GamePlay.agent.getTimeString(GamePlay.player.timeTaken), Text("Time1"));
		Assert.Equal("Time- " + Text("Time1"), Text("Time"));
		Assert.Equal("Best " + Text("Time"), Text("BestTime"));
		// First place raises the level's rank from 0 to 1 and unlocks level 2 by raising its rank
		// from -1 to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelRank_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelRank_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("FreshLevelUnlocked"));
		Assert.True(Shown("NextLevelButton"));

		Run("call RaceComplete.Restart");
		Assert.Equal("GamePlay", Engine.sceneName);
		// After a restart the countdown must run out again before a second finish counts.
		Run("wait 4.1");
		Finish();
		Run("frames 2");
		Assert.Empty(Engine.Exceptions);
		Run("call RaceComplete.GoToLevels");
		Assert.Equal("LevelSelection", Engine.sceneName);
	}

	[Fact]
	public void ClassicResultsTallyTheScoreIntoTheTotalCoins()
	{
		StartRace(1, 1, true);
		PlayerPrefs.SetInt("TotalCoins", 100);
		Finish();
		// Coins and fuel are set after the finish line and before the tally reads them.
		GamePlay.agent.coinsCollected = 4;
		GamePlay.agent.fuel = 58;
		Run("wait 2.5");
		Assert.Equal("1", Text("Position"));
		Assert.Equal("First", Text("SmallPosition"));
		Run("tap NextButton", "wait 8");
		// 30 for first place, one a coin, one a full 10 of fuel.
		Assert.Equal("39", Text("MainScore"));
		// The 39 from this race is added to the 100 already held.
		Assert.Equal(139, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("139", Text("TotalCoins"));
		Assert.Equal(39, PlayerPrefs.GetInt("FinalScore1"));
		Assert.Equal(35, PlayerPrefs.GetInt("MaximumScore1"));
		// BestStar shows for this score of 39.
		Assert.True(Shown("BestStar"));
		Run("tap NextButton");
		Assert.Equal("LevelSelection", Engine.sceneName);
	}

	[Fact]
	public void KnockOutCheckpointsKnockOutTheLastCarThenThePlayer()
	{
		StartRace(2);
		Assert.Equal(2, GamePlay.agent.totalLaps);
		Transform[] gates = Engine.Objects.Where(g => g.GetComponent<Checkpoint>() != null).Select(g => g.transform).ToArray();
		// A knock-out race has three checkpoint gates in a lap.
		Assert.Equal(3, gates.Length);
		int lap = GamePlay.agent.lapLength;
		// The first gate stands near a quarter of the lap; passing it drops the last-placed car,
		// opponent 15, and removes its object.
		DriveTo(lap / 4 - 45, 4);
		Assert.Equal(14, GamePlay.agent.totalOpponents);
		Assert.Equal("opponent 15 knocked-out", Engine.Objects.Last(g => g.name == "KOLabel(Clone)").GetComponent<Text>().text);
		Assert.Equal(14, GamePlay.agent.opponentsParent.transform.childCount);

		// Passed by 200, the gate is armed again for lap 2.
		DriveTo(lap / 4 + 300, 4);
		DriveTo(lap + lap / 4 - 45, 4);
		Assert.Equal(13, GamePlay.agent.totalOpponents);
		// The racer count shows thirteen opponents plus the player.
		Assert.Equal("/14", Text("Racers"));

		// Every rival is moved two laps ahead, so the player is last at the next gate.
		foreach (Opponent rival in GamePlay.agent.opponentsParent.GetComponentsInChildren<Opponent>()) rival.distance = 2 * lap;
		DriveTo(lap + lap / 2 - 45, 4);
		Assert.Equal(1, GamePlay.player.isKnockedOut);
		Assert.Equal(12, GamePlay.agent.totalOpponents);
		Assert.Equal("knocked-out", Engine.Objects.Last(g => g.name == "KOLabel(Clone)").GetComponent<Text>().text);
		GamePlay.player.speed.z = 0.1f;
		Run("wait 1");
		// Stopping after a knock-out ends the race with reached at 3, where an empty tank gives 2.
		Assert.Equal(3, GamePlay.player.reached);
		Assert.Equal("Disqualified!", Text("Header"));
	}

	[Fact]
	public void LapLengthIsTheTrackRoundedToWholeRoadCycles()
	{
		// Three road blocks of 200 make a cycle of 600: 4000 leaves 400 and rounds up to 4200,
		// 5000 leaves 200 and rounds down to 4800.
		StartRace(1, 1);
		Assert.Equal(4200, GamePlay.agent.lapLength);
		Engine.Reset();
		StartRace(1, 11);
		Assert.Equal(4800, GamePlay.agent.lapLength);
	}

	[Fact]
	public void LapsAndRanksCountFromDistance()
	{
		StartRace(1);
		int lap = GamePlay.agent.lapLength;
		// Crossing the lap end by 10 starts lap 2, and currDistance counts from the start of that
		// lap.
		DriveTo(lap + 10);
		Assert.Equal(2, GamePlay.player.lap);
		Assert.Equal(GamePlay.player.distance - lap, GamePlay.player.currDistance, 3);
		Assert.Equal("LAP: 2/2", Text("Lap"));
		Assert.Equal("Last Lap", Text("LapPopUp"));
		Assert.Equal(1, GamePlay.player.rank);
		Assert.Equal("st", Text("RankSuffix"));
		Opponent[] rivals = GamePlay.agent.opponentsParent.GetComponentsInChildren<Opponent>();
		// The rivals take ranks 2 to 16 with no gaps and no ties.
		Assert.Equal(Enumerable.Range(2, 15), rivals.Select(o => o.rank).OrderBy(r => r));
		Opponent leader = rivals.First(o => o.rank == 2);
		Assert.True(rivals.All(o => o.distance <= leader.distance));
	}

	[Fact]
	public void FuelBurnsWithSpeedAndPickupsRefillAndCount()
	{
		StartRace(1);
		Run("axis Vertical 1", "wait 1");
		Assert.True(GamePlay.agent.fuel < 105 && GamePlay.agent.fuel > 100);
		// Fuel sits just above 30, so half a second of burning is enough to bring up the FUEL LOW!
		// pop-up.
		GamePlay.agent.fuel = 30.02f;
		Run("wait 0.5");
		Assert.Equal("FUEL LOW!", Text("PopUp"));

		// The first coin set stands a fifth into the lap: fuel can, nitro, then five coins.
		float set = GamePlay.agent.lapLength / 5 - 45;
		DriveTo(set - 5, 1);
		// Held in the middle lane against the bend's drift.
		for (int f = 0; f < 40; f++)
		{
			GamePlay.player.transform.position = Vector3.zero;
			Run("frames 1");
		}
		Assert.Equal(5, GamePlay.agent.coinsCollected);
		Assert.Equal(1, GamePlay.agent.nitroCount);
		Assert.True(GamePlay.agent.fuel > 35);
		Assert.Equal("1", Text("NitroCount"));
		Run("tap Nitro");
		Assert.Equal(0, GamePlay.agent.nitroCount);
		Assert.True(GamePlay.agent.nitro > 90);

		GamePlay.agent.fuel = 100;
		// Two fifths of a lap further on, the next fuel can refills the tank almost to 105.
		DriveTo(set + 2 * GamePlay.agent.lapLength / 5, 3);
		Assert.True(GamePlay.agent.fuel > 104.9f);

		// With an empty tank, no nitro and a crawl, the race ends as a disqualification with the
		// player placed last.
		GamePlay.agent.fuel = 0;
		GamePlay.agent.nitro = 0;
		GamePlay.player.speed.z = 0.1f;
		Run("wait 1");
		Assert.Equal(2, GamePlay.player.reached);
		Assert.Equal("Disqualified!", Text("Header"));
		Assert.Equal("16/16", Text("Position"));
		Assert.Equal("Fuel Low!", Text("Time16"));
		Assert.Equal("Ace", Text("Name16"));
		Assert.Equal(16, Enumerable.Range(1, 16).Select(i => Text("Name" + i)).Distinct().Count());
		// A disqualification leaves the next level locked.
		Assert.Equal(-1, PlayerPrefs.GetInt("LevelRank_2"));
	}

	[Fact]
	public void ASlowerOrLowerFinishKeepsTheBestRankAndTime()
	{
		// This best time is faster than any real finish, so it must survive the race.
		PlayerPrefs.SetFloat("BestTime_1", 0.01f);
		PlayerPrefs.SetInt("LevelRank_2", 0);
		StartRace(1);
		// StartRace has just written LevelRank_1 as 0 and LevelRank_2 as -1, so these values are
		// set after it.
		PlayerPrefs.SetInt("LevelRank_1", 1);
		PlayerPrefs.SetInt("LevelRank_2", 0);
		PlayerPrefs.SetInt("FreshLevelUnlocked", 0);
		Opponent[] rivals = GamePlay.agent.opponentsParent.GetComponentsInChildren<Opponent>();
		// Two rivals far ahead leave the player third.
		rivals[0].distance = rivals[1].distance = 100000;
		Finish();
		Run("frames 2");
		Assert.Equal(3, GamePlay.player.rank);
		Assert.Equal("You Won!", Text("Header"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelRank_1"));
		// A third place keeps the earlier rank of 1 and does not touch FreshLevelUnlocked.
		Assert.Equal(0, PlayerPrefs.GetInt("FreshLevelUnlocked"));
		Assert.Equal(0.01f, PlayerPrefs.GetFloat("BestTime_1"));
		Assert.Equal("Best Time- 00:00:01", Text("BestTime"));
	}
}
