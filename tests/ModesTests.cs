using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Police chase (3), smash and crash (4) and shooting (5) in the GamePlay scene, started as
/// the menus leave them and driven quickly (rivals put beside the player), then the rules they rest on.</summary>
public class ModesTests : GameTest
{
	static void StartMode(int gameType, int level, float seconds, bool classic = false)
	{
		StartGamePlay(gameType, level, classic);
		Run("wait " + seconds);
	}

	static Opponent Rival(int child) { return GamePlay.agent.opponentsParent.transform.GetChild(child).GetComponent<Opponent>(); }

	/// <summary>Holds a rival at a side offset from the player and a lead along the road, frame by frame.</summary>
	static void Beside(Opponent rival, float x, float ahead = 0, int frames = 2)
	{
		for (int f = 0; f < frames; f++)
		{
			rival.transform.position = new Vector3(GamePlay.player.transform.position.x + x, 0, rival.transform.position.z);
			rival.distance = GamePlay.player.distance + ahead;
			rival.currDistance = GamePlay.player.currDistance + ahead;
			Run("frames 1");
		}
	}

	/// <summary>Bumps the chase target from the side once: contact, then apart.</summary>
	static void Bump(Opponent target)
	{
		Beside(target, 1.8f);
		Beside(target, 6);
	}

	/// <summary>Knocked out at low speed, the car stops and the run ends.</summary>
	static void StopKnockedOut()
	{
		GamePlay.player.speed.z = 0.05f;
		Run("axis Vertical 0", "axis Horizontal 0", "wait 0.5");
	}

	[Fact]
	public void PoliceChaseHelpsThenTakesDownTheTargetAmidTrafficAndWins()
	{
		PlayerPrefs.SetInt("TotalChasedByPolice", 4);
		StartMode(3, 3, 4);
		Assert.True(Shown("HelpAlert"));
		Assert.StartsWith("Chase & Repeatedly", Text("HelpText"));
		Assert.Equal(0, GamePlay.agent.raceStatus);
		Assert.True(Shown("Siren"));
		Assert.True(Shown("PoliceCar1(Clone)"));
		Assert.Equal("01.20.00", Text("Timer"));

		Run("call GamePlay.Resume", "axis Vertical 1", "wait 2");
		Assert.False(Shown("HelpAlert"));
		Assert.Equal(1, GamePlay.agent.raceStatus);
		Opponent target = GamePlay.agent.targetOpponent.GetComponent<Opponent>();
		Assert.True(target.pointer.gameObject.activeInHierarchy && target.healthBar.gameObject.activeInHierarchy);
		Assert.InRange(target.transform.position.z, 200, 320);
		Assert.Equal("01.19.", Text("Timer").Substring(0, 6));

		// Traffic runs from level 3 on; a hit from it wipes the player's health and sends it ahead.
		Opponent traffic = Rival(1);
		Assert.Equal(1, traffic.type);
		Assert.True(traffic.gameObject.activeSelf);
		Beside(traffic, 1.8f);
		Assert.Equal(0, GamePlay.agent.health);
		Assert.Equal("blackMaterial", GamePlay.player.body.GetComponent<Renderer>().sharedMaterial.name);
		Assert.True(traffic.distance > GamePlay.player.distance + 590);

		Bump(target);
		Assert.Equal(17, target.health);
		Beside(target, 1.8f);
		Assert.Equal(0, target.health);
		Assert.True(target.GetComponent<RollOn>().rollFlag);
		Assert.False(target.pointer.gameObject.activeSelf);
		Run("wait 2.1");
		Assert.Equal("All Takedowns Complete", Text("LapPopUp"));
		// The chase total goes to the leaderboard, which refuses it: nobody is signed in.
		Assert.Contains("Failed: User not authenticated!", Logged("wait 3.2"));
		Assert.Equal("You Won!", Text("Header"));
		Assert.Equal(5, PlayerPrefs.GetInt("TotalChasedByPolice"));
		Assert.Equal(1, PlayerPrefs.GetInt("HPLevelRank3"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SmashAndCrashBladesWreckRivalsUpToTheTarget()
	{
		StartMode(4, 4, 0.5f);
		Assert.Equal("Smash 3 cars\n in 75 seconds.", Text("LapPopUp"));
		Assert.True(Shown("Blades"));
		Run("axis Vertical 1", "wait 1");
		for (int k = 1; k <= 3; k++)
		{
			Opponent rival = Rival(k);
			Beside(rival, k % 2 == 0 ? 2.5f : -2.5f);
			Assert.Equal(0, rival.health);
			Assert.Equal(k + "/3", Text("Lap"));
			Assert.Equal(k < 3 ? "Smashed: " + k + "\n" + (3 - k) + " remaining" : "Target\nAchieved", Text("LapPopUp"));
			Run("wait 1.5");
		}
		Run("wait 2");
		Assert.Equal("You Won!", Text("Header"));
		Assert.Equal(1, PlayerPrefs.GetInt("SCLevelRank4"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShootingDrivesByItselfAndTheFireButtonDestroysTheCarAhead()
	{
		StartMode(5, 1, 4.1f);
		Assert.Equal(1, GamePlay.agent.raceStatus);
		Assert.Equal("Shoot all the cars \non the way.", GamePlay.agent.lapPopUpLabel.text);
		Run("wait 1");
		Assert.True(GamePlay.player.speed.z > 0.5f);
		Assert.False(Shown("Accelerate"));
		Assert.True(Shown("Gun1"));
		Opponent ahead = Rival(0);
		for (int c = 0; c < 3; c++) Rival(c).distance = Rival(c).currDistance = GamePlay.player.distance + 60 + 90 * c;
		Run("frames 2", "hold Fire", "wait 2");
		Assert.Equal(1000, ahead.GetComponent<Enemy>().currStrength);
		Assert.True(ahead.GetComponent<RollOn>().rollFlag);
		Assert.Equal(1, GamePlay.agent.shootingScore);
		Opponent next = GamePlay.agent.opponentsParent.GetComponentsInChildren<Opponent>().Single(r => r.pointer.gameObject.activeSelf);
		Assert.NotEqual(ahead, next);
		Assert.True(next.transform.position.z > 0);
		Assert.Equal("1", Text("Score"));

		// The border stops the car dead with fire held: knocked out, the run ends at once, and the
		// new best goes to the leaderboard, which refuses it.
		Assert.Contains("Failed: User not authenticated!", Logged("axis Horizontal -1", "wait 1"));
		Assert.Equal(1, GamePlay.player.isKnockedOut);
		Assert.Equal("Crashed", GamePlay.agent.lapPopUpLabel.text);
		Assert.Equal(-5, GamePlay.player.reached);
		Assert.True(Shown("ShootingContent"));
		Assert.False(Shown("Table"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShootingBestScore"));
		Assert.False(Shown("CongratsAlert"));
		Assert.Empty(Engine.Exceptions);
		Run("wait 2");
		Assert.Equal(1, GamePlay.agent.shootingScore);

		// The next run fires only when fire is pressed again.
		Run("call RaceComplete.Restart", "axis Horizontal 0", "wait 5.1");
		for (int c = 0; c < 3; c++) Rival(c).distance = Rival(c).currDistance = GamePlay.player.distance + 60 + 90 * c;
		Run("wait 2");
		Assert.Equal(0, GamePlay.agent.shootingScore);
	}

	[Fact]
	public void EachTakedownIsCountedAndTheNextTargetIsTougher()
	{
		StartMode(3, 8, 0.1f);
		Assert.Equal(2, GamePlay.agent.totalOpponents);
		Run("axis Vertical 1", "wait 4");
		Opponent first = GamePlay.agent.targetOpponent.GetComponent<Opponent>();
		Assert.Equal(34, first.health);
		for (int hit = 0; hit < 2; hit++) Bump(first);
		Assert.Equal(0, first.health);
		Assert.Equal(1, GamePlay.agent.opponentsTakenDown);
		Run("wait 2.1");
		Assert.Equal("Takedowns: 1\n1 remaining", Text("LapPopUp"));
		Run("wait 2.5");
		Opponent second = GamePlay.agent.targetOpponent.GetComponent<Opponent>();
		Assert.NotEqual(first, second);
		Assert.Equal(51, second.health);
		Assert.False(first.gameObject.activeSelf);
	}

	[Fact]
	public void RunningOutOfTimeEndsTheChaseAndTheSmash()
	{
		PlayerPrefs.SetInt("TotalChasedByPolice", 4);
		// After the first target's entry, while the player drives freely.
		StartMode(3, 8, 8.5f);
		GamePlay.agent.gameTime = 10.2f;
		Run("wait 0.5");
		Assert.Equal("Time's up", Text("PopUp"));
		GamePlay.agent.gameTime = 0.01f;
		Run("frames 2");
		Assert.Equal(1, GamePlay.player.isKnockedOut);
		StopKnockedOut();
		Assert.Equal(-4, GamePlay.player.reached);
		Assert.Equal("Disqualified!", Text("Header"));
		Assert.Equal(4, PlayerPrefs.GetInt("TotalChasedByPolice"));

		Engine.Reset();
		StartMode(4, 4, 0.1f, true);
		GamePlay.agent.gameTime = 0.01f;
		Run("frames 2");
		StopKnockedOut();
		Assert.Equal(-4, GamePlay.player.reached);
		Run("wait 1");
		Assert.Equal("Time up", Text("Heading"));
	}

	[Fact]
	public void RunningIntoARivalsBackKnocksThePlayerOut()
	{
		StartMode(4, 4, 0.1f);
		Run("axis Vertical 1", "wait 1");
		Opponent rival = Rival(0);
		Beside(rival, 0, 3.5f);
		Assert.Equal(1, GamePlay.player.isKnockedOut);
		Assert.Equal(100, rival.health);
		Assert.Equal("Crashed", Text("LapPopUp"));
		Assert.Equal("0/3", Text("Lap"));
		StopKnockedOut();
		Assert.Equal(-5, GamePlay.player.reached);
		Assert.Equal("Disqualified!", Text("Header"));
		Assert.Equal(0, PlayerPrefs.GetInt("SCLevelRank4"));
	}

	/// <summary>Destroys the car that carries the pointer, as holding fire long enough does.</summary>
	static void Kill()
	{
		Opponent target = GamePlay.agent.opponentsParent.GetComponentsInChildren<Opponent>().Single(r => r.pointer.gameObject.activeSelf);
		target.GetComponent<Enemy>().currStrength = 0;
		Run("frames 2");
	}

	[Fact]
	public void KillsScoreTheWeaponLevelPlusOneAndAMissDropsTheWeapon()
	{
		PlayerPrefs.SetInt("ShootingBestScore", 7);
		StartMode(5, 1, 4.1f);
		Assert.Equal("7", Text("BestScore"));
		Run("wait 1");
		for (int c = 0; c < 6; c++) Rival(c).distance = Rival(c).currDistance = GamePlay.player.distance + 60 + 6 * c;
		Run("frames 2");
		for (int k = 0; k < 3; k++) Kill();
		Assert.Equal(3, GamePlay.agent.shootingScore);
		Assert.Equal(1, Monitor.currentPower);
		Assert.Equal("Weapon2", GamePlay.agent.currentWeapon.sprite.name);
		Assert.Equal("Gun Upgraded", Text("WeaponNotify"));
		Assert.Equal("x 2", Text("Multiplier"));
		Run("frames 1");
		Assert.True(Shown("Gun2") && !Shown("Gun1"));
		Kill();
		Assert.Equal(5, GamePlay.agent.shootingScore);

		Opponent missed = GamePlay.agent.opponentsParent.GetComponentsInChildren<Opponent>().Single(r => r.pointer.gameObject.activeSelf);
		missed.distance = missed.currDistance = GamePlay.player.distance - 20;
		Run("frames 3");
		Assert.Equal(0, Monitor.currentPower);
		Assert.Equal("Weapon1", GamePlay.agent.currentWeapon.sprite.name);
		Assert.Equal("Car Missed!\nGun downgraded to 1.", Text("WeaponNotify"));

		// Left behind away from the lap line, the missed car comes back ahead of the player,
		// shootable again.
		GamePlay.player.distance += 1000;
		missed.distance = missed.currDistance = GamePlay.player.distance - 60;
		Run("frames 2");
		missed.distance = missed.currDistance = GamePlay.player.distance + 30;
		Run("frames 2");
		Assert.True(missed.pointer.gameObject.activeSelf);

		// A lower score than the best keeps the best.
		Run("axis Horizontal -1", "wait 1");
		Assert.Equal(7, PlayerPrefs.GetInt("ShootingBestScore"));
		Assert.True(Shown("ShootingContent"));
	}
}
