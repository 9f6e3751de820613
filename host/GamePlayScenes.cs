/*
 * Builds the race scenes in code and registers them with Engine under "GamePlay" and
 * "ThemeHolder_1".."ThemeHolder_30". BuildGamePlay puts GamePlay and its helpers on the main
 * camera and hands it templates from BuildPlayerCar and BuildRival, the HUD from BuildHud and the
 * canvas from BuildGameOver. BuildThemeHolder adds road blocks and, through BuildMap and
 * BuildCoinSet, every level's minimap and track data. The road constants are shared by GamePlay
 * and every MapManager, so both keep the same drivable range. Each component gets Fill only after
 * its fields are set by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

namespace Host
{
	/// <summary>The race scenes: GamePlay (camera, player cars, rivals, HUD, game-over canvas) and
	/// ThemeHolder_1..30, loaded additively by GamePlay (sky, road blocks, minimap maps with the
	/// level's track data, coin sets).</summary>
	public static partial class Scenes
	{
		/// <summary>
		/// Cars counts player car models, each of which also gets a police version; Rivals counts
		/// the rival templates; Levels counts both the ThemeHolder scenes and the maps built inside
		/// each one.
		/// </summary>
		const int Cars = 3, Rivals = 9, Levels = 30;
		/// <summary>The road runs from minX to maxX; borders stand just outside.</summary>
		const float RoadMinX = -8, RoadMaxX = 8, BorderX = 11, RoadBlockDepth = 200;

		/// <summary>
		/// Hands Engine a builder for each scene name and builds nothing itself.
		/// </summary>
		static partial void RegisterGamePlay()
		{
			Engine.RegisterScene("GamePlay", BuildGamePlay);
			for (int n = 1; n <= Levels; n++)
			{
				// This copy gives each lambda its own level. If it captured n instead, every
				// ThemeHolder builder would see n as it is after the loop, which is 31.
				int level = n;
				Engine.RegisterScene("ThemeHolder_" + n, () => BuildThemeHolder(level));
			}
		}

		/// <summary>
		/// Returns arrays left full of nulls, for texture lists whose entries this code does not
		/// supply.
		/// </summary>
		static T[] Slots<T>(int length) { return new T[length]; }

		/// <summary>Fills a vehicle's fields, but leaves its rank line and dot to GamePlay, which makes them.</summary>
		static void Track(Vehicle vehicle)
		{
			// Fill runs first, so the two nulls below replace whatever it set for the rank line
			// and dot.
			Fill(vehicle);
			vehicle.rankLine = null;
			vehicle.rankDot = null;
		}

		/// <summary>
		/// Makes a UI object and puts an Image on it. With the defaults, this gives a 100×50 box at
		/// x = 0, y = 0 under the parent.
		/// </summary>
		static Image Img(string name, Transform parent, float x = 0, float y = 0, float width = 100, float height = 50)
		{
			return UI(name, parent, x, y, width, height).AddComponent<Image>();
		}

		/// <summary>
		/// GamePlay and everything it uses hangs off the main camera object. Fill(gamePlay) comes
		/// last, after the prefabs, HUD and game-over canvas have been assigned.
		/// </summary>
		static void BuildGamePlay()
		{
			// The ad handler comes from MainMenu and is kept; a race started here makes its own.
			if (GoogleMobileAdsHandler.instance == null) Add<GoogleMobileAdsHandler>(Obj("GoogleMobileAdsHandler"));
			// Not kept across loads, so the scene holds its own for the chase and shooting reports.
			Add<LocalGCManager>(Obj("LocalGCManager"));
			// The camera starts at (0, 4, -8), the same offset as each car's CameraParent.
			GameObject cam = Obj("Main Camera", null, 0, 4, -8);
			// Camera.main finds the camera by this tag, and only if it also has an enabled Camera.
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			// This listener is passed to BuildHud so that the pause and resume buttons share it.
			AudioListener listener = Add<AudioListener>(cam);
			Add<CurvedWorld_Controller>(cam);
			Add<Monitor>(cam);
			GamePlay gamePlay = Add<GamePlay>(cam);
			gamePlay.minX = RoadMinX;
			gamePlay.maxX = RoadMaxX;
			gamePlay.totalOpponents = 15;
			gamePlay.totalCheckpoints = 3;
			// This is only a bare object; no Light component is added.
			gamePlay.directionalLight = Obj("Directional Light").transform;

			GameObject lapArch = Obj("LapArch");
			gamePlay.lapArch = lapArch.transform;
			// Start and finish arches are children of LapArch, so moving lapArch moves both. The
			// finish arch starts hidden.
			gamePlay.startArch = Obj("StartArch", lapArch.transform).transform;
			gamePlay.finishArch = Obj("FinishArch", lapArch.transform).transform;
			gamePlay.finishArch.gameObject.SetActive(false);
			gamePlay.pointer = Obj("Pointer").transform;
			gamePlay.skyMaterial = Asset<Material>("Sky");

			GameObject sign = Obj("SignBoard");
			Add<MeshRenderer>(sign);
			Add<SignBoard>(sign);
			gamePlay.signBoardPrefab = Prefab(sign.transform);

			// The cars' trigger code turns the gate's first child green, and Checkpoint re-arms its children's
			// colliders for the next lap, so the tagged trigger is a child gate holding the board.
			GameObject checkpoint = Obj("Checkpoint");
			GameObject gateObject = Obj("Gate", checkpoint.transform);
			gateObject.tag = "Checkpoint";
			BoxCollider gate = Add<BoxCollider>(gateObject);
			gate.isTrigger = true;
			// The gate spans 22 across, from border to border, so a car anywhere on the road
			// passes through it.
			gate.size = new Vector3(2 * BorderX, 5, 2);
			// The board is the gate's first and only child, which is the child that the trigger
			// code recolours.
			GameObject board = Obj("Board", gateObject.transform, 0, 3, 0);
			// Checkpoint sits on the outer object, not on the tagged gate, so that it can re-arm
			// colliders among its children.
			Checkpoint checkpointScript = Add<Checkpoint>(checkpoint);
			checkpointScript.checkpointBoard = Add<MeshRenderer>(board);
			Track(checkpointScript);
			gamePlay.checkpointPrefab = Prefab(checkpoint.transform);

			Text koLabel = Label("KOLabel", null, "", 0, 0);
			// The KO label gets a fade with duration 3 before it becomes a template.
			Add<UIFadeOut>(koLabel.gameObject).duration = 3;
			gamePlay.koLabelPrefab = Prefab(koLabel.transform);
			GameObject win = Obj("WinEffect");
			Add<ParticleSystem>(win);
			Add<CFX3_AutoStopLoopedEffect>(win);
			Add<CFX3_Demo_Translate>(win);
			gamePlay.winEffect = Prefab(win.transform);

			gamePlay.instructions = Slots<Texture>(2);
			gamePlay.targetIndicators = Slots<Texture>(5);
			gamePlay.weapons = new Sprite[10];
			// Weapons[w] holds the sprite "Weapon" + (w + 1), so index 0 is Weapon1. This must be
			// filled before BuildHud, which shows weapons[0] as the current weapon.
			for (int w = 0; w < 10; w++) gamePlay.weapons[w] = Asset<Sprite>("Weapon" + (w + 1));
			gamePlay.skyTextures = Slots<Texture>(5);

			GameObject carSelector = Obj("CarSelector");
			CarSelector selector = Add<CarSelector>(carSelector);
			selector.carPrefabs = new Transform[Cars];
			selector.carPrefabsHP = new Transform[Cars];
			// The two arrays are parallel: index c holds PlayerCar(c+1) and PoliceCar(c+1), both
			// with Player.number c + 1.
			for (int c = 0; c < Cars; c++)
			{
				selector.carPrefabs[c] = BuildPlayerCar("PlayerCar", c + 1);
				selector.carPrefabsHP[c] = BuildPlayerCar("PoliceCar", c + 1);
			}
			gamePlay.opponentPrefabs = new Transform[Rivals];
			// Rival index r is named Rival(r+1), so the nine templates are Rival1 to Rival9.
			for (int r = 0; r < Rivals; r++) gamePlay.opponentPrefabs[r] = BuildRival(r);

			// The HUD is built after the weapons, and the game-over canvas after the HUD.
			// Fill(gamePlay) comes after both so that it sees every field.
			BuildHud(gamePlay, listener);
			gamePlay.gameOverCanvas = BuildGameOver().transform;
			Fill(gamePlay);
		}

		/// <summary>A player car (or the police car of the chase): body and inner car, 3D labels on their
		/// boards, bars, effects, siren, blades, guns, wheels, lean animation, the camera mount and a trigger box.</summary>
		static Transform BuildPlayerCar(string name, int number)
		{
			// The object name joins the kind and the number, for example "PoliceCar2".
			GameObject car = Obj(name + number);
			BoxCollider box = Add<BoxCollider>(car);
			// The car's box is a trigger, while a rival's box is solid. In this host an overlap is
			// reported only when at least one side is a trigger, so car and rival still meet.
			box.isTrigger = true;
			box.size = new Vector3(2, 1.5f, 4);
			Animation lean = Add<Animation>(car);
			// Clips are registered under the names LEFT and RIGHT, which are the names used to
			// look them up.
			lean.AddClip(Asset<AnimationClip>("LEFT"), "LEFT");
			lean.AddClip(Asset<AnimationClip>("RIGHT"), "RIGHT");
			Add<AnimationPlaying>(car);
			// This mount sits at the main camera's offset of (0, 4, -8) behind the car.
			Obj("CameraParent", car.transform, 0, 4, -8);
			Player player = Add<Player>(car);
			player.number = number;
			player.innerCar = Obj("InnerCar", car.transform).transform;
			// The body hangs under InnerCar, as do the dashboard, siren and guns; the wheels and
			// effects hang on the car itself.
			player.body = Obj("Body", player.innerCar).transform;
			Add<MeshRenderer>(player.body.gameObject);
			player.wheelsParent = Obj("Wheels", car.transform).transform;
			// The x value alternates -1, 1 and z runs 1.4, 1.4, -1.4, -1.4. So Wheel1 and Wheel2
			// are at the front (+z, where the speed lines sit) and Wheel3 and Wheel4 at the rear.
			for (int w = 0; w < 4; w++) Obj("Wheel" + (w + 1), player.wheelsParent, w % 2 == 0 ? -1 : 1, 0.4f, w < 2 ? 1.4f : -1.4f);

			Transform dashboard = Obj("Dashboard", player.innerCar, 0, 1, 1).transform;
			player.positionLabel = Add<TextMesh>(Obj("PositionLabel", dashboard).gameObject);
			player.superscriptLabel = Add<TextMesh>(Obj("SuperscriptLabel", dashboard).gameObject);
			player.lapLabel = Add<TextMesh>(Obj("LapLabel", dashboard).gameObject);
			// The score board has the same offset as the dashboard but is a separate object,
			// holding only the shooting score.
			Transform scoreBoard = Obj("ScoreBoard", player.innerCar, 0, 1, 1).transform;
			player.shootingScoreLabel = Add<TextMesh>(Obj("ShootingScoreLabel", scoreBoard).gameObject);
			player.healthBar = Obj("HealthBar", dashboard).transform;
			player.fuelBar = Obj("FuelBar", dashboard).transform;
			player.speedPointer = Obj("SpeedPointer", dashboard).transform;

			// Leaves and dust come in mirrored left/right pairs behind the car; the speed lines
			// sit 6 ahead.
			player.leavesRight = Add<ParticleSystem>(Obj("LeavesRight", car.transform, 1.2f, 0, -1.5f));
			player.leavesLeft = Add<ParticleSystem>(Obj("LeavesLeft", car.transform, -1.2f, 0, -1.5f));
			player.dustRight = Add<ParticleSystem>(Obj("DustRight", car.transform, 1, 0, -2));
			player.dustLeft = Add<ParticleSystem>(Obj("DustLeft", car.transform, -1, 0, -2));
			player.speedLineEffect = Add<ParticleSystem>(Obj("SpeedLines", car.transform, 0, 1, 6));
			player.nitroEffect = Obj("NitroEffect", car.transform, 0, 0.5f, -2.5f).transform;
			GameObject siren = Obj("Siren", player.innerCar, 0, 1.6f, 0);
			Add<MeshRenderer>(siren);
			Add<Siren>(siren);
			player.siren = siren.transform;
			GameObject blades = Obj("Blades", car.transform);
			BoxCollider bladeBox = Add<BoxCollider>(blades);
			bladeBox.isTrigger = true;
			// The blades' 4-wide trigger reaches one unit past each side of the car's 2-wide box.
			bladeBox.size = new Vector3(4, 1, 2);
			Add<Blades>(blades);
			player.blades = blades.transform;
			player.bladeParticleEffect = Obj("BladeSparks", blades.transform).transform;
			player.target3dLabel = Obj("TargetLabel", car.transform, 0, 3, 0).transform;
			VehicleTexture paint = Add<VehicleTexture>(car);
			// VehicleTexture is given the renderer that was added to the body above, plus a new
			// reflection renderer, and shares the siren and blades with Player.
			paint.body = player.body.GetComponent<MeshRenderer>();
			paint.reflectionBody = Add<MeshRenderer>(Obj("Reflection", player.innerCar));
			paint.siren = player.siren;
			paint.blades = player.blades;
			Fill(paint);
			// One gun model a weapon level, all hidden until WeaponManager shows the current one.
			WeaponManager guns = Add<WeaponManager>(Obj("Guns", player.innerCar, 0, 1.2f, 0.5f));
			guns.weapons = new Transform[10];
			for (int w = 0; w < 10; w++)
			{
				guns.weapons[w] = Obj("Gun" + (w + 1), guns.transform).transform;
				guns.weapons[w].gameObject.SetActive(false);
			}
			Fill(guns);

			player.coinEffectPrefab = Prefab(Obj("CoinEffect").transform);
			player.fuelEffectPrefab = Prefab(Obj("FuelEffect").transform);
			player.nitroEffectPrefab = Prefab(Obj("NitroPickEffect").transform);
			player.dashEffectPrefab = Prefab(Add<CFX_Demo_RandomDir>(Obj("DashEffect")).transform);
			player.crashEffect = Prefab(Add<CFX_Demo_RandomDir>(Obj("CrashSparks")).transform);
			player.textures = Slots<Texture>(4);
			player.handleTextures = Slots<Texture>(4);
			player.glovesTextures = Slots<Texture>(4);
			player.handleDetailsTextures = Slots<Texture>(2);
			// Track runs after every Player field above is set and just before the object becomes
			// a template.
			Track(player);
			return Prefab(car.transform);
		}

		/// <summary>A rival: body under a centre that rolls, shadow, name label on its board, pointer,
		/// health bar under its parent, sixteen skins and a solid box.</summary>
		static Transform BuildRival(int index)
		{
			// Rival index 0 becomes "Rival1".
			GameObject car = Obj("Rival" + (index + 1));
			BoxCollider box = Add<BoxCollider>(car);
			// With no isTrigger, two rivals overlapping raise no trigger events in this host.
			box.size = new Vector3(2, 1.5f, 4);
			Add<AudioSource>(car);
			Opponent opponent = Add<Opponent>(car);
			opponent.center = Obj("Center", car.transform).transform;
			// Body sits under Center rather than under the car, so RollOn and Opponent can move it
			// apart from the shadow and labels.
			opponent.body = Obj("Body", opponent.center).transform;
			MeshRenderer body = Add<MeshRenderer>(opponent.body.gameObject);
			opponent.shadow = Obj("Shadow", car.transform).transform;
			opponent.positionLabelBg = Obj("LabelBg", car.transform, 0, 2, 0).transform;
			opponent.positionLabel = Add<TextMesh>(Obj("Label", car.transform, 0, 2, 0));
			opponent.pointer = Obj("Pointer", car.transform, 0, 3, 0).transform;
			// The bar sits inside HealthBarParent at height 2.5, between the label (2) and the
			// pointer (3).
			opponent.healthBar = Obj("HealthBar", Obj("HealthBarParent", car.transform, 0, 2.5f, 0).transform).transform;
			Track(opponent);
			OppTextureManager skins = Add<OppTextureManager>(car);
			skins.body = body;
			// There are sixteen empty skin slots, all applied to the body renderer made above.
			skins.textures = Slots<Texture>(16);
			Fill(skins);
			RollOn roll = Add<RollOn>(car);
			// RollOn and Enemy reuse the body and shadow already given to Opponent.
			roll.body = opponent.body;
			roll.shadow = opponent.shadow;
			roll.explosion = Prefab(Obj("Explosion").transform);
			Fill(roll);
			Enemy enemy = Add<Enemy>(car);
			enemy.shadow = opponent.shadow;
			enemy.fullStrength = 100;
			return Prefab(car.transform);
		}

		static void BuildHud(GamePlay gamePlay, AudioListener listener)
		{
			// All HUD positions are in a 1280×720 space whose centre is (640, 360).
			Transform hud = UI("HUD", null, 0, 0, 1280, 720).transform;
			gamePlay.gamePlayCanvases = new Transform[] { hud };
			// Pop-up labels stack downward at the centre: 460, 400 and 340 here, then 300 and 260
			// for the weapon labels.
			gamePlay.popUpLabel = Label("PopUp", hud, "", 640, 460);
			gamePlay.positionPopUpLabel = Label("PositionPopUp", hud, "", 640, 400);
			gamePlay.lapPopUpLabel = Label("LapPopUp", hud, "", 640, 340);
			gamePlay.positionAlert = Img("PositionAlert", hud, 90, 620);
			gamePlay.positionAlertBg = Img("PositionAlertBg", hud, 90, 620);
			gamePlay.opponentBackPointer = UI("OpponentBackPointer", hud, 640, 60).transform;
			gamePlay.targetIndicator = Img("TargetIndicator", hud, 640, 680);
			Img("TargetFill", gamePlay.targetIndicator.transform);
			gamePlay.currentWeapon = Img("CurrentWeapon", hud, 1180, 560);
			// This relies on gamePlay.weapons having been filled before BuildHud is called.
			gamePlay.currentWeapon.sprite = gamePlay.weapons[0];
			gamePlay.weaponBar = Img("WeaponBar", hud, 1180, 500);
			gamePlay.multiplierBar = Img("MultiplierBar", hud, 1180, 470);
			gamePlay.weaponPopUpLabel = Label("WeaponPopUp", hud, "", 640, 300);
			gamePlay.weaponNotifyLabel = Label("WeaponNotify", hud, "", 640, 260);
			gamePlay.whiteAlertBg = Img("WhiteAlertBg", hud, 640, 360, 1280, 720);
			GameObject help = UI("HelpAlert", hud, 640, 360, 800, 500);
			gamePlay.helpAlert = (RectTransform)help.transform;
			UI("Instruction", help.transform).AddComponent<RawImage>();
			Label("HelpText", help.transform);
			// The rank column is a thin 10×600 strip at the left edge. The line and dot under it
			// are templates with no parent.
			gamePlay.rankLineParent = Img("RankLineParent", hud, 30, 360, 10, 600);
			gamePlay.rankLine = Prefab(Img("RankLine", null, 0, 0, 10, 4));
			gamePlay.rankDot = Prefab(Img("RankDot", null, 0, 0, 6, 6));

			string[] names = { "Distance", "Rank", "Lap", "RankSuffix", "Speed", "Timer", "NitroCount", "Racers", "PositionCaption", "FuelCaption" };
			for (int n = 1; n <= names.Length; n++)
			{
				// The x position is 200 + 100n, so Distance (n = 1) is at 300 and FuelCaption (n =
				// 10) at 1200. Each label's number is its index in names plus one.
				Text label = Label(names[n - 1], hud, "", 200 + 100 * n, 690);
				Add<AkTextUpdater>(label.gameObject).number = n;
				// Only Lap (n = 3) gets Gradient and Outline.
				if (n == 3) { Add<Gradient>(label.gameObject); Add<Outline>(label.gameObject); }
			}
			Transform shooting = UI("ShootingPanel", hud, 640, 640).transform;
			string[] shootingNames = { "ScoreGain", "Multiplier", "BestScore", "Score" };
			// Numbering continues at 11 to 14 so it never repeats 1 to 10. The x position is 100 ×
			// (n − 12): ScoreGain −100, Multiplier 0, BestScore 100, Score 200 within the panel.
			for (int n = 11; n <= 14; n++) Add<AkTextUpdater>(Label(shootingNames[n - 11], shooting, "", 100 * (n - 12), 0).gameObject).number = n;

			// Each bar is an Image the same 200×20 size as its background parent.
			Add<FuelBar>(Img("FuelBar", UI("FuelBarBg", hud, 150, 40, 200, 20).transform, 0, 0, 200, 20).gameObject);
			Add<HealthBar>(Img("HealthBar", UI("HealthBarBg", hud, 150, 70, 200, 20).transform, 0, 0, 200, 20).gameObject);

			Text countDown = Label("CountDown", hud, "", 640, 360);
			Add<Gradient>(countDown.gameObject);
			Add<AkLabelUpdater>(Label("BestLabel", hud, "", 1100, 600).gameObject).number = 1;
			Add<AkBarUpdater>(UI("ProgressBar", hud, 640, 700, 400, 10)).number = 1;
			// CountDown shares the object holding the countdown label and its Gradient; it counts
			// from 3 in steps of 0.5.
			CountDown counter = Add<CountDown>(countDown.gameObject);
			counter.maxValue = 3;
			counter.interval = 0.5f;
			// The signal is a world object 40 ahead of the origin, not part of the HUD canvas.
			GameObject signal = Obj("Signal", null, 0, 5, 40);
			Add<MeshRenderer>(signal);
			counter.signal = signal.transform;

			RankPalletsManager pallets = Add<RankPalletsManager>(UI("RankPallets", hud, 1150, 250, 200, 240));
			pallets.snoLabels = new Text[3];
			pallets.positionLabels = new Text[6];
			pallets.nameLabels = new Text[6];
			for (int row = 0; row < 6; row++)
			{
				// Rows step down by 40 from y = 100, so row 5 sits at −100.
				Transform pallet = Img("Pallet" + (row + 1), pallets.transform, 0, 100 - 40 * row, 200, 36).transform;
				pallets.positionLabels[row] = Label("PalletPosition" + (row + 1), pallet, "", -80, 0);
				pallets.nameLabels[row] = Label("PalletName" + (row + 1), pallet, "", 20, 0);
				// The three sno labels are the same Text objects as the first three position
				// labels, not copies.
				if (row < 3) pallets.snoLabels[row] = pallets.positionLabels[row];
			}

			int[] controls = { 1, 2, 3, 4, 5, 10 };
			string[] controlNames = { "Accelerate", "SteerRight", "SteerLeft", "Nitro", "ChangeColour", "Fire" };
			float[] controlX = { 1180, 300, 100, 1000, 1220, 1180 }, controlY = { 100, 100, 100, 100, 420, 260 };
			// controls, controlNames, controlX and controlY are read by the same index, so all
			// four must keep six entries in step. For example, Fire is button 10 at (1180, 260).
			for (int c = 0; c < controls.Length; c++)
			{
				GameObject button = UI(controlNames[c], hud, controlX[c], controlY[c], 120, 120);
				Add<Image>(button);
				Add<ButtonResponder_Controls>(button).buttonNumber = controls[c];
			}

			GameObject black = Img("BlackBackground", hud, 640, 360, 1280, 720).gameObject;
			GameObject pauseAlert = UI("PauseAlert", black.transform, 0, 0, 500, 300);
			Add<BlinkText>(Label("PausedTitle", pauseAlert.transform, "Paused", 0, 100).gameObject);
			// The pause button sits on the HUD, but the alert it shows lives inside the
			// full-screen black background.
			ButtonResponderPause pause = Add<ButtonResponderPause>(UI("Pause", hud, 1230, 670, 60, 60));
			pause.pauseAlert = pauseAlert.transform;
			pause.blackBg = black.transform;
			pause.audioListener = listener;
			pause.appear = Asset<AudioClip>("appear");
			// Resume lives inside the alert it hides and shares the alert, background and listener
			// with pause.
			ButtonResponderResume resume = Add<ButtonResponderResume>(UI("Resume", pauseAlert.transform, 0, -60, 200, 80));
			resume.pauseAlert = pauseAlert.transform;
			resume.blackBg = black.transform;
			resume.audioListener = listener;

			CrashedAlert crashed = Add<CrashedAlert>(UI("CrashedAlert", hud, 640, 360));
			GameObject alert = Img("CrashAlert", crashed.transform, 0, 0, 600, 400).gameObject;
			Add<UIFadeIn>(Label("CrashTitle", alert.transform, "Crashed!", 0, 120).gameObject);
			string[] crashButtons = { "ResumeButton", "RestartButton", "LevelsButton" };
			// The three crash buttons sit at x = −200, 0 and 200 and get plain Buttons, not
			// ButtonResponder.
			for (int b = 0; b < 3; b++) Add<Button>(UI(crashButtons[b], alert.transform, -200 + 200 * b, -100, 160, 80));
			crashed.crashAlert = alert;
		}

		/// <summary>The game-over canvas, active at load as in the scene file: RaceComplete, or with
		/// --classic RaceCompletedStats, and ButtonResponder buttons.</summary>
		static GameObject BuildGameOver()
		{
			GameObject canvas = UI("GameOverCanvas", null, 0, 0, 1280, 720);
			// Buttons are spaced 200 apart from x = 440. Their numbers are 4 (levels), 3
			// (restart), 2 (main menu) and 5 (next level).
			Transform levels = ButtonResponderButton("LevelsButton", canvas.transform, 4, 440, 60);
			Transform restart = ButtonResponderButton("RestartButton", canvas.transform, 3, 640, 60);
			ButtonResponderButton("MainMenuButton", canvas.transform, 2, 840, 60);
			Transform nextLevel = ButtonResponderButton("NextLevelButton", canvas.transform, 5, 1040, 60);
			// Runner.classic decides which results screen is built; all four buttons exist in
			// either case.
			if (Runner.classic) BuildRaceCompletedStats(canvas.transform, levels, restart);
			else BuildRaceComplete(canvas.transform, levels, nextLevel);
			return canvas;
		}

		static Transform ButtonResponderButton(string name, Transform parent, int number, float x, float y)
		{
			GameObject button = UI(name, parent, x, y, 160, 70);
			Add<Image>(button);
			// Every button made here is 160×70 with its own Image and a ButtonResponder carrying
			// the given number.
			Add<ButtonResponder>(button).buttonNumber = number;
			return button.transform;
		}

		static void BuildRaceComplete(Transform canvas, Transform levels, Transform nextLevel)
		{
			RaceComplete results = Add<RaceComplete>(UI("RaceComplete", canvas, 640, 360, 1280, 720));
			Transform screen = results.transform;
			results.loading = Label("Loading", screen, "Loading...", 0, 0).transform;
			// The levels button doubles as tapToContinue.
			results.tapToContinue = levels;
			results.nextLevel = nextLevel;
			results.levelLabel = Label("LevelLabel", screen, "", 0, 320);
			results.headerLabel = Label("Header", screen, "", 0, 280);
			results.rightContent = UI("RightContent", screen, 350, 0, 400, 500).transform;
			results.rwBadge = UI("Badge", results.rightContent, 0, 150, 120, 120).AddComponent<RawImage>();
			UI("BadgeShine", results.rwBadge.transform);
			results.positionLabel = Label("Position", UI("PositionBox", results.rightContent, 0, 40).transform);
			results.timeLabel = Label("Time", UI("TimeBox", results.rightContent, 0, -20).transform);
			results.bestTimeLabel = Label("BestTime", results.rightContent, "", 0, -80);
			results.watchVideoButton = Add<Button>(UI("WatchVideoButton", results.rightContent, 0, -160, 200, 60)).transform;
			results.shootingContent = UI("ShootingContent", screen).transform;
			results.congratsAlert = UI("CongratsAlert", screen).transform;
			// Congrats starts hidden; the other result parts are left as built.
			results.congratsAlert.gameObject.SetActive(false);
			Add<Button>(UI("GoToLevelsButton", results.rightContent, -100, -230, 160, 60));
			Add<Button>(UI("RestartRaceButton", results.rightContent, 100, -230, 160, 60));

			Transform table = UI("Table", screen, -250, 0, 600, 640).transform;
			results.imgStrips = new Image[16];
			results.rwFlags = new RawImage[16];
			results.playerNameLabels = new Text[16];
			results.timeLabels = new Text[16];
			for (int i = 0; i < 16; i++)
			{
				// Rows step down by 40 from y = 300, so row 16 (i = 15) sits at −300, inside the
				// 640-tall table.
				Image strip = Img("Strip" + (i + 1), table, 0, 300 - 40 * i, 600, 36);
				results.imgStrips[i] = strip;
				results.rwFlags[i] = UI("Flag" + (i + 1), strip.transform, -250, 0, 40, 30).AddComponent<RawImage>();
				results.playerNameLabels[i] = Label("Name" + (i + 1), strip.transform, "", -50, 0);
				results.timeLabels[i] = Label("Time" + (i + 1), strip.transform, "", 200, 0);
			}
			results.badgeImages = Slots<Texture>(3);
			results.flagImages = new Texture[16];
			// Flag f + 1 is loaded into index f, so flagImages runs from Flag1 to Flag16.
			for (int f = 0; f < 16; f++) results.flagImages[f] = Asset<Texture>("Flag" + (f + 1));
			Fill(results);
		}

		static void BuildRaceCompletedStats(Transform canvas, Transform levels, Transform restart)
		{
			RaceCompletedStats stats = Add<RaceCompletedStats>(UI("RaceCompletedStats", canvas, 640, 360, 1280, 720));
			Transform screen = stats.transform;
			stats.background = UI("Background", screen, 0, 0, 1280, 720).AddComponent<RawImage>();
			stats.background222 = Img("Background222", screen, 0, 0, 1280, 720);
			stats.headingLabel = Label("Heading", screen, "", 0, 320);
			stats.totalCoinsLabel = Label("TotalCoins", screen, "", 560, 320);
			stats.badge = UI("Badge", screen, 0, 100, 200, 200).transform;
			Add<RawImage>(stats.badge.gameObject);
			stats.positionLabel = Label("Position", screen, "", 0, 100);
			stats.suffixLabel = Label("Suffix", screen, "", 40, 110);
			stats.smallBadge = UI("SmallBadge", screen, -500, 250, 60, 60).AddComponent<RawImage>();
			stats.smallPositionLabel = Label("SmallPosition", screen, "", -400, 250);
			stats.statsBoxes = new Transform[4];
			string[] boxes = { "ScoreBox", "PositionBox", "CoinsBox", "FuelBox" };
			// Boxes sit 90 apart: Score at 200, Position at 110, Coins at 20, Fuel at −70.
			for (int b = 0; b < 4; b++) stats.statsBoxes[b] = UI(boxes[b], screen, 0, 200 - 90 * b, 600, 80).transform;
			stats.mainScore = Label("MainScore", stats.statsBoxes[0], "", 100, 0);
			stats.mainScoreMaximum = Label("MainScoreMaximum", stats.statsBoxes[0], "", 200, 0);
			stats.score_1 = Label("PositionScore", stats.statsBoxes[1], "", 100, 0);
			stats.scoreMaximum_1 = Label("PositionScoreMaximum", stats.statsBoxes[1], "", 200, 0);
			stats.score_2 = Label("CoinsScore", stats.statsBoxes[2], "", 100, 0);
			stats.scoreMaximum_2 = Label("CoinsScoreMaximum", stats.statsBoxes[2], "", 200, 0);
			stats.coinsBar = Img("CoinsBar", stats.statsBoxes[2], -100, 0, 200, 20);
			stats.score_3 = Label("FuelScore", stats.statsBoxes[3], "", 100, 0);
			stats.fuelBarBg = Img("FuelBarBg", stats.statsBoxes[3], -100, 0, 200, 20);
			stats.fuelBar = Img("FuelBar", stats.fuelBarBg.transform, 0, 0, 200, 20);
			stats.thirdIcon = UI("FuelIcon", stats.statsBoxes[3], -250, 0, 40, 40).AddComponent<RawImage>();
			stats.coinIcons = new Transform[5];
			// Four coin icons go one to each box; the fifth sits beside the total coins label.
			for (int c = 0; c < 4; c++) stats.coinIcons[c] = UI("CoinIcon" + (c + 1), stats.statsBoxes[c], -280, 0, 30, 30).transform;
			stats.coinIcons[4] = UI("TotalCoinsIcon", screen, 500, 320, 30, 30).transform;
			stats.bestStarIcon = UI("BestStar", stats.statsBoxes[0], 280, 0, 40, 40).transform;
			Transform next = ButtonResponderButton("NextButton", canvas, 1, 640, 160);
			// The order is next, restart, levels; only the next button is made here, and the other
			// two come from BuildGameOver.
			stats.buttons = new Transform[] { next, restart, levels };
			stats.starPrefab = Prefab(UI("Star", null, 0, 0, 8, 8).AddComponent<RawImage>().transform);
			stats.coinPrefab = Prefab(UI("FlyingCoin", null, 0, 0, 20, 20).AddComponent<RawImage>().transform);
			stats.starColors = new Color[] { Color.yellow, Color.white, new Color(0.8f, 0.5f, 0.2f) };
			stats.positionNames = new string[] { "First", "Second", "Third" };
			stats.positionIcons = Slots<Texture>(4);
			Fill(stats);
		}

		/// <summary>ThemeHolder_N: the theme (sky, road blocks with borders), and every level's map, of
		/// which MapSelecter keeps the selected level's.</summary>
		static void BuildThemeHolder(int level)
		{
			ThemeHolder theme = Add<ThemeHolder>(Obj("ThemeHolder"));
			// Red rises with the level: 0.32 at level 1 and 0.9 at level 30.
			theme.skyColor = new Color(0.3f + 0.02f * level, 0.6f, 0.9f);
			// Textures cycle through Sky1 to Sky5; level 7 gives (6 % 5) + 1 = 2.
			// MapManager.themeNumber uses the same formula.
			theme.skyTexture = Asset<Texture>("Sky" + ((level - 1) % 5 + 1));
			theme.roadPrefabs = new Transform[3];
			for (int r = 0; r < 3; r++) theme.roadPrefabs[r] = BuildRoadBlock("Road" + (r + 1));

			MapSelecter selecter = Add<MapSelecter>(Obj("MapSelecter"));
			selecter.maps = new Transform[Levels];
			// Level n's map goes into maps[n − 1], so every ThemeHolder holds all thirty maps.
			for (int n = 1; n <= Levels; n++) selecter.maps[n - 1] = BuildMap(n, selecter.transform);
		}

		static Transform BuildRoadBlock(string name)
		{
			GameObject road = Obj(name);
			BoxCollider ground = Add<BoxCollider>(road);
			// The ground is a solid slab 22 wide and 200 deep, which a falling Rigidbody lands on.
			ground.size = new Vector3(2 * BorderX, 0.1f, RoadBlockDepth);
			Add<MeshRenderer>(road);
			for (int side = -1; side <= 1; side += 2)
			{
				// side is −1 and then +1, placing the left border at x = −12 and the right at x =
				// +12.
				GameObject border = Obj(side < 0 ? "BorderLeft" : "BorderRight", road.transform, side * (BorderX + 1), 1, 0);
				border.tag = "Border";
				Add<BoxCollider>(border).size = new Vector3(2, 2, RoadBlockDepth);
			}
			// There is only one roadside object, on the right, at x = 17, six units beyond the
			// border line.
			GameObject roadside = Obj("RoadObject", road.transform, BorderX + 6, 1, 0);
			Add<BoxCollider>(roadside);
			Add<RoadObjectsCollider>(roadside);
			Add<RotateContinuousBy>(Obj("Windmill", roadside.transform, 0, 3, 0));
			return Prefab(road.transform);
		}

		/// <summary>A level's minimap and track data: a closed loop of ten waypoints, the player's
		/// marker and its heading dummy, and four coin sets. Built inactive; MapSelecter shows one.</summary>
		static Transform BuildMap(int level, Transform parent)
		{
			GameObject map = UI("Map" + level, parent, 1180, 560, 160, 160);
			// Every map starts inactive.
			map.SetActive(false);
			MapManager manager = Add<MapManager>(map);
			// Length grows by 100 a level: 4000 at level 1, 6900 at level 30.
			manager.trackLength = 4000 + 100 * (level - 1);
			manager.levelPlayerSpeed = 35;
			// Levels 1 to 15 run 2 laps and levels 16 to 30 run 3.
			manager.laps = level <= 15 ? 2 : 3;
			// Integer division steps this up every six levels: 3 at level 5, 4 at level 6, 8 at
			// level 30.
			manager.smashCount = 3 + level / 6;
			// Steps up every eight levels: 1 at level 7, 2 at level 8, 4 at level 30.
			manager.policeModeTotalOpponents = 1 + level / 8;
			manager.themeNumber = (level - 1) % 5 + 1;
			manager.minX = RoadMinX;
			manager.maxX = RoadMaxX;
			manager.waypointsParent = (RectTransform)UI("Waypoints", map.transform).transform;
			// An oval stretched by level, so every level's bends differ and no three points line up.
			float stretch = 1 + 0.02f * level;
			for (int w = 0; w < 10; w++)
			{
				float a = Mathf.PI * 2 * w / 10;
				// For level 10 the stretch is 1.2, so waypoint 1 (a = 0) sits at (72, 0) and
				// waypoint 6 (a = π) at (−72, 0).
				UI("Waypoint" + (w + 1), manager.waypointsParent, 60 * stretch * Mathf.Cos(a), 40 * Mathf.Sin(a) + 10 * Mathf.Sin(3 * a), 4, 4);
			}
			manager.playerPoint = (RectTransform)Img("PlayerPoint", map.transform, 0, 0, 8, 8).transform;
			// The dummy matches the player point's place and size but has no Image.
			manager.playerPointDummy = (RectTransform)UI("PlayerPointDummy", map.transform, 0, 0, 8, 8).transform;
			manager.coinSets = new Transform[4];
			for (int s = 0; s < 4; s++) manager.coinSets[s] = BuildCoinSet(s);
			return map.transform;
		}

		/// <summary>Pickups in the middle lane: a fuel can or nitro first (a set led by a coin is
		/// dropped), then five coins.</summary>
		static Transform BuildCoinSet(int index)
		{
			GameObject set = Obj("CoinSet" + (index + 1));
			PickUpItem item = Add<PickUpItem>(set);
			Track(item);
			// Even-numbered sets lead with fuel at z = 0 and nitro at 15; odd-numbered sets swap
			// the two.
			Pickup(index % 2 == 0 ? "Fuel" : "Nitro", set.transform, 0);
			Pickup(index % 2 == 0 ? "Nitro" : "Fuel", set.transform, 15);
			// Coins sit at z = 30, 35, 40, 45 and 50.
			for (int c = 0; c < 5; c++) Pickup("Coin", set.transform, 30 + 5 * c);
			return Prefab(set.transform);
		}

		static void Pickup(string tag, Transform set, float z)
		{
			GameObject pickup = Obj(tag + "Pickup", set, 0, 0.5f, z);
			// The tag is the same word as the kind, for example "Fuel", "Nitro" or "Coin".
			pickup.tag = tag;
			Add<MeshRenderer>(pickup);
			Add<Rotate>(pickup);
			BoxCollider box = Add<BoxCollider>(pickup);
			// The pickup is a trigger, so touching it reports without blocking the car.
			box.isTrigger = true;
		}
	}
}
