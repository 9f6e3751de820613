using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The classic LevelSelection (--classic): the LevelsManager strip of ButtonResponderLevels
	/// buttons over the centred level's theme picture, and the ButtonResponderDummyMaps buttons.
	/// UI positions are screen pixels on a 1280 x 720 screen.</summary>
	public static partial class Scenes
	{
		const int ClassicLevels = 30, DummyMaps = 10;

		static partial void RegisterClassic()
		{
			// Chosen when the scene loads, as the game-over canvas is, since scenes are registered
			// once a process.
			Engine.RegisterScene("LevelSelection", () =>
			{
				if (Runner.classic) BuildClassicLevelSelection();
				else BuildLevelSelection();
			});
		}

		static void BuildClassicLevelSelection()
		{
			Transform canvas = Canvas();
			// The centred level's picture fills the screen behind the strip, so tapping it taps the
			// centred level; the lock sits over it.
			RawImage theme = Add<RawImage>(UI("Theme", canvas, 640, 360, 1280, 720));
			RawImage themeLock = Add<RawImage>(UI("ThemeLock", theme.transform, 0, 250, 100, 100));
			Text heading = Label("Heading", canvas, "", 640, 670);

			// The strip's parent sits at the screen centre, where LevelsManager centres a level at
			// anchored x = -(level - 1) * 600.
			Transform holder = UI("LevelStrip", canvas, 640, 360, 1280, 400).transform;
			LevelsManager levels = Add<LevelsManager>(UI("Levels", holder, 0, 0, 600 * ClassicLevels, 400));
			levels.theme = theme;
			levels.themeLock = themeLock;
			levels.heading = heading;
			levels.lockTexture = Asset<Texture>("lock");
			levels.themeLock.texture = levels.lockTexture;
			levels.themeTextures = Textures("theme", ClassicLevels);
			levels.mapTextures = Textures("map", ClassicLevels);
			levels.badgeTextures = Textures("badge", 3);
			levels.mapBgTexture = Asset<Texture>("mapBg");
			levels.mapBgColor = new Color(0.3f, 0.3f, 0.3f);
			levels.borderColors = new Color[] { Color.yellow, Color.red, Color.blue, Color.green };
			levels.loadingBg = Loading(canvas);
			levels.levelButtonPrefab = Prefab(ClassicLevelButton());

			Text locked = Label("LockedLabel", null, "Level Locked");
			UIFadeOut fade = Add<UIFadeOut>(locked.gameObject);
			fade.shouldRotate = false;
			levels.fadeLabelPrefab = Prefab(locked.rectTransform);

			for (int i = 1; i <= DummyMaps; i++)
				Add<ButtonResponderDummyMaps>(Label("DummyMap" + i, canvas, "" + i, 100 + 80 * (i - 1), 60).gameObject).buttonNumber = i;
			Add<ButtonResponder>(Label("BackButton", canvas, "Back", 80, 670).gameObject).buttonNumber = 2;
		}

		/// <summary>One level's button: map background and icon, three badges, the score set, the
		/// lock set, the level number and the full-score star.</summary>
		static RectTransform ClassicLevelButton()
		{
			GameObject button = UI("LevelButton", null, 0, 0, 400, 400);
			Add<Outline>(button);
			ButtonResponderLevels level = Add<ButtonResponderLevels>(button);
			level.mapBg = Add<RawImage>(UI("MapBg", button.transform, 0, 0, 400, 400));
			level.mapIcon = Add<RawImage>(UI("MapIcon", button.transform, 0, 0, 300, 300));
			level.badgeIcons = new RawImage[3];
			for (int b = 0; b < 3; b++) level.badgeIcons[b] = Add<RawImage>(UI("Badge" + (b + 1), button.transform, -80 + 80 * b, 160, 60, 60));
			level.scoreLabelSet = UI("ScoreSet", button.transform, 0, -160).transform;
			level.scoreLabel = Label("Score", level.scoreLabelSet);
			level.levelLockedSet = Add<RawImage>(UI("LockedSet", button.transform, 0, 0, 100, 100)).transform;
			level.levelNumberLabel = Label("LevelNumber", button.transform, "", -160, 160);
			level.fullScoreStar = Add<RawImage>(UI("FullScoreStar", button.transform, 160, -160, 50, 50)).transform;
			return (RectTransform)button.transform;
		}
	}
}
