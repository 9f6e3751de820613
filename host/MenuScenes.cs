using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The menu scenes: MainMenu, Help, LevelSelection (the non-classic one), LevelReview and
	/// VehicleSelection. UI positions are screen pixels on a 1280 x 720 screen.</summary>
	public static partial class Scenes
	{
		static partial void RegisterMenus()
		{
			Engine.RegisterScene("MainMenu", BuildMainMenu);
			Engine.RegisterScene("Help", BuildHelp);
			// The classic build registers its own LevelSelection after this one.
			Engine.RegisterScene("LevelSelection", BuildLevelSelection);
			Engine.RegisterScene("LevelReview", () => BuildLevelReview(Canvas()));
			Engine.RegisterScene("VehicleSelection", BuildVehicleSelection);
		}

		static Transform Canvas()
		{
			return UI("Canvas", null, 0, 0, Screen.width, Screen.height).transform;
		}

		static Texture[] Textures(string name, int count)
		{
			return Enumerable.Range(1, count).Select(i => Asset<Texture>(name + i)).ToArray();
		}

		/// <summary>The loading panel the menus turn on before a scene load.</summary>
		static Transform Loading(Transform canvas)
		{
			Text loading = Label("Loading", canvas, "Loading...", 640, 360);
			loading.gameObject.SetActive(false);
			return loading.transform;
		}

		/// <summary>A mode button (its onClick calls GUIEvents) with its lock icon as child 0.</summary>
		static RectTransform ModeButton(string name, string text, Transform parent, float x, float y)
		{
			Text button = Label(name + "Button", parent, text, x, y);
			Add<Button>(button.gameObject);
			Label(name + "Lock", button.transform, "Locked", 0, 30);
			return button.rectTransform;
		}

		static void BuildMainMenu()
		{
			Transform canvas = Canvas();
			MainMenu menu = Add<MainMenu>(Obj("MainMenu"));
			menu.title = Add<Image>(UI("Title", canvas, 640, 640, 600, 120));
			menu.shootingBest = Label("ShootingBest", canvas, "", 1100, 640);

			GUIEvents events = Add<GUIEvents>(Obj("GUIEvents"));
			events.loading = Loading(canvas);
			events.playerNameField = Add<InputField>(UI("PlayerName", canvas, 640, 520, 300, 60));
			Add<Button>(Label("RallyButton", canvas, "Rally", 140, 380).gameObject);
			Add<Button>(Label("KnockOutButton", canvas, "Knock-Out", 340, 380).gameObject);
			events.policeCrashButton = ModeButton("Police", "Police Chase", canvas, 540, 380);
			events.smashNCrashButton = ModeButton("Smash", "Smash and Crash", canvas, 740, 380);
			events.shootingButton = ModeButton("Shooting", "Shooting", canvas, 940, 380);
			events.driftButton = ModeButton("Drift", "Drift", canvas, 1140, 380);

			// The alert sits under a backdrop: its text, the unlock (buy) button with its label, and
			// last the OK button (onClick: GUIEvents.DisableUnlockAlert).
			GameObject backdrop = UI("AlertBackdrop", canvas, 640, 360, 1280, 720);
			Add<RawImage>(backdrop);
			RectTransform alert = (RectTransform)UI("LevelLockAlert", backdrop.transform, 0, 0, 400, 200).transform;
			Label("AlertText", alert, "", 0, 30);
			GameObject unlock = UI("UnlockButton", alert, -60, -60, 120, 50);
			Add<Button>(unlock);
			Add<Image>(unlock);
			Label("UnlockLabel", unlock.transform, "Unlock");
			Add<Button>(Label("AlertOk", alert, "OK", 100, -60).gameObject);
			events.levelLockAlert = alert;

			Transform purchaseBg = Add<RawImage>(UI("PurchaseBg", canvas, 640, 360, 1280, 720)).transform;
			Label("PurchaseText", purchaseBg, "Please wait...");
			events.purchaseBg = purchaseBg;

			// The flag button shows the chosen flag and opens the picker of flags 1 to 16.
			Texture[] flags = Textures("flag", 16);
			ButtonResponderFlag flag = Add<ButtonResponderFlag>(UI("FlagButton", canvas, 860, 520, 80, 50));
			Add<RawImage>(flag.gameObject);
			flag.flagImages = flags;
			flag.flagSelector = UI("FlagSelector", canvas, 640, 330, 600, 340).transform;
			for (int i = 1; i <= 16; i++)
			{
				ButtonResponderFlag choice = Add<ButtonResponderFlag>(UI("Flag" + i, flag.flagSelector, -225 + 150 * ((i - 1) % 4), 120 - 80 * ((i - 1) / 4), 100, 60));
				Add<RawImage>(choice.gameObject).texture = flags[i - 1];
				choice.buttonNumber = i;
			}

			Shop shop = Add<Shop>(UI("Shop", canvas, 640, 80, 1280, 100));
			shop.purchaseBg = purchaseBg;
			shop.totalCoinsLabels = Label("TotalCoins", canvas, "", 1100, 690);
			shop.coinsLabels = new Text[4];
			for (int i = 1; i <= 5; i++)
			{
				ButtonResponder_Shop button = Add<ButtonResponder_Shop>(UI("ShopButton" + i, shop.transform, -500 + 200 * i, 0, 160, 60));
				button.buttonNumber = i;
				if (i <= 4) shop.coinsLabels[i - 1] = Label("Pack" + i + "Coins", button.transform);
				else Label("RemoveAdsLabel", button.transform, "Remove Ads");
			}

			SoundBase sound = Add<SoundBase>(Obj("SoundBase"));
			Add<AudioSource>(sound.gameObject);
			foreach (FieldInfo f in typeof(SoundBase).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				f.SetValue(sound, Asset<AudioClip>(f.Name));
			sound.gameplayMusics = new[] { Asset<AudioClip>("gameplayMusic1"), Asset<AudioClip>("gameplayMusic2") };

			Add<JCBridge>(Obj("JCBridge"));
			Add<GoogleMobileAdsHandler>(Obj("GoogleMobileAdsHandler"));
			Add<LocalGCManager>(Obj("LocalGCManager"));
			GameObject reporter = Obj("Reporter");
			Add<Reporter>(reporter);
			Add<ReporterGUI>(reporter);
			Add<Button>(Add<MoreApps_Invoke>(Label("MoreAppsButton", canvas, "More Apps", 140, 640).gameObject).gameObject);

			// Kept across scenes by its own code, so it is a root of its own.
			AdsRemover ads = Add<AdsRemover>(Obj("AdsRemover"));
			Text removeAds = Label("RemoveAdsButton", ads.transform, "Remove Ads", 1180, 200);
			Add<Button>(removeAds.gameObject);
			ads.removeAdsButton = removeAds.transform;
			ads.movingText = Add<MovingText>(UI("MovingText", ads.transform, 640, 20, 1280, 40));
			ads.movingText.textLine1 = Label("Line1", ads.movingText.transform, "Tired of ads? Remove them for good.");
			ads.movingText.textLine2 = Label("Line2", ads.movingText.transform, "Tired of ads? Remove them for good.");
			ads.movingText.speed = 2;
		}

		static void BuildHelp()
		{
			Transform canvas = Canvas();
			Label("Heading", canvas, "Help", 640, 660);
			Add<GUIEvents>(Obj("GUIEvents")).loading = Loading(canvas);
		}

		static void BuildLevelSelection()
		{
			Transform canvas = Canvas();
			GameObject root = UI("LevelSelection", canvas, 0, 0, Screen.width, Screen.height);
			ScrollRect scroll = Add<ScrollRect>(root);
			LevelSelection selection = Add<LevelSelection>(root);
			selection.heading = Label("Heading", canvas, "", 640, 660);
			selection.loading = Loading(canvas);
			selection.badgeImages = new[] { Asset<Texture>("badge0"), Asset<Texture>("badge1"), Asset<Texture>("badge2"), Asset<Texture>("badge3") };

			// The row of levels: level n is child n - 1, 300 pixels apart, with the row at x = 0 so
			// that centring a level moves the row by the level's own x.
			scroll.content = (RectTransform)UI("Levels", root.transform, 0, 360, 9000, 200).transform;
			selection.scrollRect = scroll.content;
			Texture lockIcon = Asset<Texture>("lock");
			for (int i = 1; i <= 30; i++)
			{
				ButtonResponderLevel level = Add<ButtonResponderLevel>(UI("Level" + i, scroll.content, 200 + 300 * (i - 1), 0, 240, 160));
				level.buttonNumber = i;
				RawImage locked = Add<RawImage>(UI("LockedSet", level.transform, 0, 0, 60, 60));
				locked.texture = lockIcon;
				level.lockedSet = locked.transform;
				level.unlockedSet = UI("UnlockedSet", level.transform).transform;
				level.headingLabel = Label("Heading" + i, level.transform, "Level " + i, 0, 50);
				level.scoreLabel = Label("Score", level.transform, "", 0, -30);
				level.starsLabel = Label("Stars", level.transform, "", 0, -60);
				level.watchVideoButton = Add<Button>(UI("WatchVideo", level.transform, 0, -100, 120, 40));
			}

			// The alert slides in over the row; its OK button's onClick is LevelSelection.DisableHelpAlert.
			selection.alert = (RectTransform)UI("Alert", root.transform, 640, 560, 500, 160).transform;
			Label("AlertText", selection.alert);
			Add<Button>(Label("AlertOk", selection.alert, "OK", 0, -50).gameObject);
			Fill(selection);

			Add<ButtonResponder>(Label("BackButton", canvas, "Back", 80, 660).gameObject).buttonNumber = 2;
		}

		/// <summary>The pre-race screen: the level's picture and name, and 16 rows (15 rivals, then the
		/// player) each a strip with a flag and a name. Its buttons' onClick: StartGame, GoToLevels.</summary>
		static LevelReview BuildLevelReview(Transform canvas)
		{
			LevelReview review = Add<LevelReview>(Obj("LevelReview"));
			review.loading = Loading(canvas);
			review.rwLevelDisplay = Add<RawImage>(UI("LevelImage", canvas, 320, 400, 400, 300));
			review.levelImages = Textures("level", 30);
			review.levelNameLabel = Label("LevelName", canvas, "", 320, 600);
			review.flagImages = Textures("flag", 16);
			review.imgStrips = new Image[16];
			review.rwFlags = new RawImage[16];
			review.playerNameLabels = new Text[16];
			for (int i = 0; i < 16; i++)
			{
				GameObject row = UI("Row" + (i + 1), canvas, 940, 680 - 40 * i, 500, 36);
				review.imgStrips[i] = Add<Image>(row);
				review.rwFlags[i] = Add<RawImage>(UI("Flag" + (i + 1), row.transform, -200, 0, 50, 30));
				review.playerNameLabels[i] = Label("Name" + (i + 1), row.transform);
			}
			return review;
		}

		static void BuildVehicleSelection()
		{
			Transform canvas = Canvas();
			// The watch-video button's onClick: VehicleRewardVidoHandler.WatchVideoAd.
			Add<Button>(Add<VehicleRewardVidoHandler>(Label("WatchVideo", canvas, "Watch a video to unlock", 320, 100).gameObject).gameObject);
			BuildLevelReview(canvas);
		}
	}
}
