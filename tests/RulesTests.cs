/*
 * Checks two rules without loading a scene: rival picking around the player's flag, and the race
 * clock's text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void RivalPickingAvoidsThePlayersFlagAndRepeatedClasses()
	{
		PlayerPrefs.SetInt("SelectedFlag", 5);
		Monitor.shufflePlayerIndexes();
		var picks = Monitor.getSelectedPlayersIndexes();
		Assert.Equal(15, picks.Count);
		// Picks modulo 16 give 15 distinct classes, none of them 4, which is the class of flag 5.
		Assert.Equal(15, picks.Select(i => i % 16).Distinct().Count());
		Assert.DoesNotContain(4, picks.Select(i => i % 16));
	}

	[Fact]
	public void TimeStringShowsMinutesSecondsAndHundredths()
	{
		GamePlay gamePlay = new GameObject("camera").AddComponent<GamePlay>();
		// 75.456 s gives 1 minute, 15 seconds and 45 hundredths.
		Assert.Equal("01:15:45", gamePlay.getTimeString(75.456f));
		Assert.Equal("00:05:07", gamePlay.getTimeString(5.07f));
	}
}
