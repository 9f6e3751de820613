using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>The classic level strip with its dummy maps, the Runner demo, and the timing and colour
/// rules of the effect components.</summary>
public class ClassicTests : GameTest
{
	static ButtonResponderLevels Level(int n)
	{
		return LevelsManager.agent.transform.GetChild(n - 1).GetComponent<ButtonResponderLevels>();
	}

	[Fact]
	public void StripReplaysAPodiumUnlocksScrollsOnADragAndDummyMapsOpenTheirLevel()
	{
		// As RaceCompletedStats leaves it after first place on level 3 of a rally.
		PlayerPrefs.SetInt("GameType", 1);
		PlayerPrefs.SetInt("SelectedLevel", 3);
		PlayerPrefs.SetInt("LevelRank3", 1);
		PlayerPrefs.SetInt("LevelRank4", -1);
		PlayerPrefs.SetInt("FreshLevelUnlocked", 4);
		PlayerPrefs.SetInt("FinalScore3", 50);
		PlayerPrefs.SetInt("MaximumScore3", 50);
		Start("LevelSelection", true);
		Run("frames 1");
		RectTransform strip = (RectTransform)LevelsManager.agent.transform;
		Assert.Equal(30, strip.childCount);
		Assert.Equal(-1200, strip.anchoredPosition.x);
		Assert.Equal("Select Rally Race Level", LevelsManager.agent.heading.text);
		Assert.Equal(Color.yellow, Level(1).GetComponent<Outline>().effectColor);
		Assert.True(Level(4).levelLockedSet.gameObject.activeSelf);
		Assert.Equal("0/50", Level(3).scoreLabel.text);

		Run("wait 7");
		Assert.Equal(0, PlayerPrefs.GetInt("FreshLevelUnlocked"));
		Assert.Equal(-1800, strip.anchoredPosition.x);
		Assert.Equal("50/50", Level(3).scoreLabel.text);
		Assert.True(Level(3).fullScoreStar.gameObject.activeSelf);
		Assert.Equal("badge3", Level(3).badgeIcons[2].texture.name);
		Assert.False(Level(4).levelLockedSet.gameObject.activeSelf);
		Assert.Equal("map4", Level(4).mapIcon.texture.name);
		Assert.Equal("theme4", LevelsManager.agent.theme.texture.name);
		Assert.False(LevelsManager.agent.themeLock.gameObject.activeSelf);

		// A drag from the last level's button to the centre brings the last level to the centre.
		Run("hold LevelButton(Clone)", "hold Theme", "release", "wait 1");
		Assert.Equal(-17400, strip.anchoredPosition.x, 1);
		Assert.Equal("theme30", LevelsManager.agent.theme.texture.name);
		Assert.True(LevelsManager.agent.themeLock.gameObject.activeSelf);

		Run("tap Theme");
		Assert.NotNull(Host.Runner.Find("LockedLabel(Clone)"));
		Assert.Equal("LevelSelection", Engine.sceneName);
		Assert.Empty(Engine.Exceptions);

		Run("tap DummyMap9");
		Assert.Equal("LevelSelection", Engine.sceneName);
		Run("tap DummyMap2", "frames 3");
		Assert.Equal("GamePlay", Engine.sceneName);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal(new[] { "Map2" }, Engine.Objects.Where(g => g.GetComponent<MapManager>() != null).Select(g => g.name));
	}

	[Fact]
	public void RunnerCarsAndRoadPiecesMoveAndAreHandedBack()
	{
		Start("Runner");
		Run("frames 2");
		List<Runner_Car> cars = Engine.Objects.Select(g => g.GetComponent<Runner_Car>()).Where(c => c != null).ToList();
		List<Runner_Chunk> chunks = Engine.Objects.Select(g => g.GetComponent<Runner_Chunk>()).Where(c => c != null).ToList();
		Assert.Equal(5, cars.Count);
		Assert.Equal(6, chunks.Count);
		float carZ = cars[0].transform.position.z, chunkZ = chunks[0].transform.position.z;
		Run("frames 60");
		// On the road a car rests at y = 1; it drives faster than the road moves.
		Assert.Equal(1, cars[0].transform.position.y, 2);
		Assert.True(cars[0].transform.position.z < carZ - 19);
		Assert.Equal(chunkZ - 10, chunks[0].transform.position.z, 1);

		// Past the near end of the road a car falls and is replaced; a piece past z = -100 goes to the far end.
		Run("wait 25");
		Assert.Contains(cars, c => c == null);
		Assert.Equal(5, Engine.Objects.Count(g => g.GetComponent<Runner_Car>() != null));
		Assert.All(chunks, c => Assert.InRange(c.transform.position.z, -101, 270));
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>Runs frames and gives the frame (counted from 1) of the graphic's first enabled change,
	/// then the gaps in frames between the changes that follow.</summary>
	static List<int> Toggles(Graphic graphic, int frames)
	{
		List<int> changes = new List<int>();
		bool was = graphic.enabled;
		for (int f = 1; f <= frames; f++)
		{
			Host.Runner.Frames(1);
			if (graphic.enabled != was) changes.Add(f);
			was = graphic.enabled;
		}
		return changes.Take(1).Concat(changes.Zip(changes.Skip(1), (a, b) => b - a)).ToList();
	}

	[Fact]
	public void BlinkersToggleAtOnceThenEveryInterval()
	{
		GameObject alert = new GameObject("PositionAlert", typeof(RectTransform));
		Image image = alert.AddComponent<Image>();
		alert.AddComponent<UIBlink>();
		// Unset, the interval is half a second: 30 frames, or 31 when the time lands on the mark.
		List<int> blinks = Toggles(image, 100);
		Assert.Equal(1, blinks[0]);
		Assert.Equal(3, blinks.Count - 1);
		Assert.All(blinks.Skip(1), gap => Assert.InRange(gap, 30, 31));

		GameObject label = new GameObject("Blinking", typeof(RectTransform));
		Text text = label.AddComponent<Text>();
		label.AddComponent<BlinkText>().interval = 0.25f;
		blinks = Toggles(text, 70);
		Assert.Equal(1, blinks[0]);
		Assert.All(blinks.Skip(1), gap => Assert.InRange(gap, 15, 16));
	}

	[Fact]
	public void FadeInAndFadeOutTakeTheirDuration()
	{
		GameObject label = new GameObject("FadeIn", typeof(RectTransform));
		Text text = label.AddComponent<Text>();
		label.AddComponent<UIFadeIn>().duration = 0.5f;
		Host.Runner.Frames(15);
		Assert.Equal(0.5f, text.color.a, 2);
		Assert.Equal(15, label.transform.position.y, 2);
		Host.Runner.Frames(15);
		Assert.Equal(1, text.color.a, 2);

		GameObject picture = new GameObject("FadeOut", typeof(RectTransform));
		RawImage image = picture.AddComponent<RawImage>();
		picture.AddComponent<UIFadeOut>().duration = 0.5f;
		Host.Runner.Frames(28);
		Assert.True(picture);
		Assert.InRange(image.color.a, 0.01f, 0.1f);
		Host.Runner.Frames(3);
		Assert.False(picture);

		GameObject icon = new GameObject("FadeOutIcon", typeof(RectTransform));
		icon.AddComponent<Image>();
		icon.AddComponent<UIFadeOut>().duration = 0.7f;
		Host.Runner.Frames(43);
		Assert.False(icon);
	}

	[Fact]
	public void GradientRunsFromBottomToTopColour()
	{
		GameObject countDown = new GameObject("CountDown", typeof(RectTransform));
		((RectTransform)countDown.transform).sizeDelta = new Vector2(100, 40);
		Text text = countDown.AddComponent<Text>();
		Gradient gradient = countDown.AddComponent<Gradient>();
		gradient.topColor = new Color(0, 192 / 255f, 0);
		gradient.bottomColor = new Color(0, 64 / 255f, 0);
		text.text = "GO!";
		Host.Runner.Frames(1);
		Assert.Equal(4, text.vertices.Length);
		foreach (UIVertex v in text.vertices) Assert.Equal(v.position.y > 0 ? 192 : 64, v.color.g);
	}

	[Fact]
	public void LoopedEffectStopsItselfAndItsChildrenAfterItsDuration()
	{
		GameObject effect = new GameObject("Smoke");
		effect.AddComponent<CFX3_AutoStopLoopedEffect>();
		effect.AddComponent<CFX3_Demo_Translate>();
		ParticleSystem sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
		sparks.transform.SetParent(effect.transform);
		// 2.5 s unless set: still going and moving at 30 units a second.
		Host.Runner.Frames(148);
		Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(148 * 0.5f, effect.transform.position.magnitude, 0);
		Host.Runner.Frames(4);
		Assert.False(effect.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(sparks.isPlaying);
		Vector3 stopped = effect.transform.position;
		Host.Runner.Frames(10);
		Assert.Equal(stopped, effect.transform.position);
	}
}
