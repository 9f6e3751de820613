/*
 * Runs one race scene from load to game over. Awake reads the chosen level and game type from
 * PlayerPrefs and loads the level's theme scene additively. Start waits for ThemeHolder.agent,
 * then lays out three road blocks, the opponent grid, rank dots, coin sets and checkpoints, with
 * separate setup for the criminal, time, cop, plane and outrun modes. Each Update advances the
 * timer, scrolls the roads and lap arch past the player, reads input, ranks every car by distance,
 * drives the curved-world bend, and runs the current mode's manager. raceStatus goes from 0
 * (waiting) to 1 (racing) to 2 (game-over canvas); the win and takedown coroutines end a race by
 * setting player.reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using VacuumShaders.CurvedWorld;

public class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Set to this instance in Awake; the class also reads its own race state through it, for
	/// example agent.raceStatus.
	/// </summary>
	public static GamePlay agent;
	/// <summary>
	/// Never assigned in this class, but Start uses it after the theme wait, for example
	/// player.rankLine and player.maxSpeed, so it must be set by then.
	/// </summary>
	public static Player player;
	[HideInInspector]public CurvedWorld_Controller controller;
	/// <summary>
	/// isRemote forces the mobile input path until a desktop axis reads nonzero. Cop, plane and
	/// outrun setup clear animateCamera.
	/// </summary>
	public bool isRemote,animateCamera=true,rotateCamera=true;
	public int lapLength,totalOpponents,totalLaps,totalCheckpoints;
	/// <summary>
	/// minX and maxX are the lane edges; bend signs sit 2 units outside them and traffic spawns
	/// between them. bend holds the current bend direction, which setBend writes as +1 or -1.
	/// </summary>
	public float minX,maxX,bendStartDistance,bendEndDistance,bend,hillStartDistance,hillEndDistance,hill;	
	public Color[] colors;
    public string[] colorNames;
	public Transform[] gamePlayCanvases;
	public Transform gameOverCanvas,directionalLight;
	public Text popUpLabel,positionPopUpLabel,lapPopUpLabel;
	public Image positionAlert,positionAlertBg;
	public Transform opponentBackPointer;

    public Image targetIndicator;
	public Texture[] targetIndicators;

    public Image currentWeapon;
    public Image weaponBar, multiplierBar;
    public Sprite[] weapons;
    public Text weaponPopUpLabel,weaponNotifyLabel;
	public Image whiteAlertBg;
    public enum CONTROLS_TYPE
	{
		Touch,
		Tilt
	}

	public CONTROLS_TYPE control_type = CONTROLS_TYPE.Tilt;
    /// <summary>
    /// Upgrade messages; manageShooting picks one at random each time the gun power rises above 0.
    /// </summary>
    public string[] rewardWords = new string[] { "Outstanding", "Marvellous", "Awesome", "Top_Notch", "Matchless", "Unbelievable", "MindBlowing", "Cool", "Excellent" };
    /// <summary>
    /// gameTime counts up in criminal, time and outrun modes and down in cop and plane modes.
    /// inputHorizontal is steering, roughly -2 to 2.
    /// </summary>
    [HideInInspector]public float inputVertical,inputHorizontal,inputRLButtons,bendAngle,gameTime,fuel,health;
	/// <summary>
	/// raceStatus is 0 before the race starts (for example while help is shown), 1 while racing and
	/// 2 after finish. isPaused 1 makes Update return at once.
	/// </summary>
	[HideInInspector]public int nextLapEnd,targetLap,raceStatus,roadBlockNumber,coinsCollected,isPaused;
	[HideInInspector]public float nitro,handlingMultiplier,brakeMultiplier,levelSpeed;
	/// <summary>
	/// oppSpawnFlag goes 0, then 1 after three seconds, then 2 once the first cop target has
	/// spawned. seriesDestroyedCount is the kill streak; each three kills add one gun power step.
	/// </summary>
	[HideInInspector]public int nitroCount,totalCoins,currentLevel,previousRank,previousLap,knockOutFlag,gameType,toBeDestroyed,totalDestroyed,seriesDestroyedCount,prevSeriesDestroyedCount,targetColor,shootingScore,prevShootingScore,shootingBestScore,oppSpawnFlag;
	[HideInInspector]public Transform targetOpponent;
	public Transform[] roadPrefabs;
	public Texture[] skyTextures;
	public Transform playerPrefab;
	public Transform[] opponentPrefabs;
	public Transform signBoardPrefab,checkpointPrefab,koLabelPrefab,pointer;
	public Image rankLineParent,rankLine,rankDot;
	public Transform lapArch,startArch,finishArch;
	public Material skyMaterial;
	[HideInInspector]public GameObject opponentsParent,signBoardsParent;
	public RectTransform helpAlert;
	string crashHelp,policeChaseHelp;
	public Texture[] instructions;
	/// <summary>
	/// Number of cop targets spawned so far; it raises each new target's health.
	/// </summary>
	int spawnCount;
	/// <summary>
	/// speedFlag 0 is normal driving, 2 is the camera pan onto a newly spawned target, 3 is the
	/// takedown close-up; while it is nonzero the mode managers cancel steering.
	/// </summary>
	[HideInInspector]public int opponentsTakenDown,speedFlag;
	[HideInInspector]public int extraOpponents;
	[HideInInspector]public float actualGametime;
	/// <summary>
	/// Levels up to this number show the help alert, and their race waits at raceStatus 0 until it
	/// is dismissed.
	/// </summary>
	int HELP_MAX_LEVELS = 3;
	public Transform winEffect;
	/// <summary>
	/// Static, so a "don't show again" choice lasts through later loads of this scene.
	/// </summary>
	static int dontShowPoliceChaseAlert,dontShowSmashAlert;
	[HideInInspector]public int inputFlag;
	/// <summary>
	/// When 1, the intro label from showSmashedPopUp stays up until setInputs sees the throttle.
	/// </summary>
	int lapPopUpFlag;
	/// <summary>
	/// Set to 1 once the mode's goal is met; it stops the countdown, holds full throttle and stops
	/// the bend drift.
	/// </summary>
	[HideInInspector]public int winFlag;
	/// <summary>
	/// Runs before Start. It clamps the level, reads the game type, creates the parent objects for
	/// opponents and sign boards, and starts the additive theme load that Start then waits for.
	/// </summary>
	void Awake ()
	{
		agent = this;
		print("GP***Awake  :  "+agent );
		Application.targetFrameRate = 60;

		crashHelp = "Chase Dash & Bump any car From the side To Crash it in a given time. You loose if you hit the back of the enemy Car.\nHint: Chase and Allign your Car parallel to Enemy car and dash it from the side by making a sudden tilt/turn. ";
		policeChaseHelp = "Chase & Repeatedly Dash and Bump into the targeted cars from all sides to bust them. Keep away from other cars else you get crashed.";

		helpAlert.gameObject.SetActive(false);
		currentLevel = PlayerPrefs.GetInt ("SelectedLevel", 1);
		// A stored level of 0 or below, such as -2, becomes 1.
		currentLevel = (currentLevel<=0) ? 1 : currentLevel;
		print ("GP***Start_Lvl  :  " + currentLevel+"agent "+agent);
		PlayerPrefs.SetInt("ControlsType",1);
		if(PlayerPrefs.GetInt("ControlsType")==1)
		{
			control_type = CONTROLS_TYPE.Tilt;
		}
		else
		{
			control_type = CONTROLS_TYPE.Touch;
		}
		gameType = PlayerPrefs.GetInt ("GameType");

		// Only time mode keeps its checkpoints; the other modes spawn none in Start.
		if(gameType!=(int)CHASE_GAME_TYPES.TIME) 
		{
			totalCheckpoints = 0;
		}

		raceStatus = 0;
		isPaused = 0;
		controller = GetComponent (typeof(CurvedWorld_Controller)) as CurvedWorld_Controller;
		opponentsParent = new GameObject ("Opponents");
		signBoardsParent = new GameObject ("SignBoards");
		popUpLabel.text = "Level "+currentLevel;
		whiteAlertBg.gameObject.SetActive (false);
		StartCoroutine (hidePopUpLabel ());
		OppTextureManager.textureNumber = 0;
		weaponPopUpLabel.transform.localScale = new Vector3 (0,0,0);
		weaponNotifyLabel.transform.localScale = new Vector3 (0,0,0);
		print ("GP***Start_Lvl  :  " + currentLevel + "agent " + agent);
		// Additive load. Start polls ThemeHolder.agent each frame until the loaded scene provides
		// it.
		UnityEngine.SceneManagement.SceneManager.LoadScene("ThemeHolder_"+currentLevel,UnityEngine.SceneManagement.LoadSceneMode.Additive);

	}

    /// <summary>
    /// Passes the requested feedback type to the shared iOSHapticFeedback instance.
    /// </summary>
    public void HapticFeedBack(iOSHapticFeedback.iOSFeedbackType feedbackType)
    {
        iOSHapticFeedback.Instance.Trigger(feedbackType);
    }

	/// <summary>
	/// Coroutine Start. Nothing below the wait loop runs until the theme scene has registered
	/// ThemeHolder.agent, so the road prefabs, sky and colors are known before use.
	/// </summary>
	IEnumerator Start()
	{	
		gameOverCanvas.gameObject.SetActive (false);	
		while(ThemeHolder.agent==null) {gameOverCanvas.gameObject.SetActive (false);yield return null;}     
		// Stored before any popup runs, because the popups scale the lap label from zero back to
		// this size.
		lapPopUpLabelScale = lapPopUpLabel.transform.localScale;		
		if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL)
		{
			totalLaps = MapManager.agent.laps;
			targetIndicator.gameObject.SetActive(false); 
			opponentBackPointer.gameObject.SetActive(false);
			startArch.gameObject.SetActive(true);
			finishArch.gameObject.SetActive(false);
		}
		if(gameType==(int)CHASE_GAME_TYPES.TIME)
		{
			totalLaps = 2;
			targetIndicator.gameObject.SetActive(false); 
			opponentBackPointer.gameObject.SetActive(false);
		}
		// Cop mode: you chase MapManager's target count one at a time, with extra traffic cars
		// added from level 3 on.
		if(gameType==(int)CHASE_GAME_TYPES.COP)
		{
			helpAlert.GetComponentInChildren<RawImage>().texture = instructions[1];
			totalLaps = 100;
			totalOpponents = MapManager.agent.policeModeTotalOpponents;
			int minOpponents,maxOpponents;
			if(currentLevel<3) {minOpponents=0;maxOpponents=0;}
			else if(currentLevel<6) {minOpponents=1;maxOpponents=2;}
			else if(currentLevel<12) {minOpponents=2;maxOpponents=4;}
			else if(currentLevel<20) {minOpponents=3;maxOpponents=5;}
			else {minOpponents=4;maxOpponents=6;}
			// Random.Range with integers leaves out the upper bound, hence +1. At level 4 this
			// gives 1 or 2 extra cars, at level 10 from 2 to 4.
			extraOpponents = Random.Range(minOpponents,maxOpponents+1);
			// Eighty seconds per target; three targets give a 240-second countdown.
			gameTime = MapManager.agent.policeModeTotalOpponents*80;
			actualGametime = gameTime;
			lapPopUpLabel.gameObject.SetActive(false);
			// On levels up to 3 the race holds at status 0 until DisableHelp sets it to 1, unless
			// the help was turned off earlier.
			agent.raceStatus = (currentLevel>HELP_MAX_LEVELS || dontShowPoliceChaseAlert==1) ? 1 : 0;
			animateCamera = false;
			StartCoroutine(enableSpawningOpponents());
			lapArch.gameObject.SetActive(false);
			lapPopUpLabel.fontSize = (int)(lapPopUpLabel.fontSize*0.75f);
			// The indicator shows up to five targets at 0.2 each; focusDamagedOpponent takes 0.2
			// off per takedown, so three targets start at 0.6.
			targetIndicator.transform.GetChild (0).GetComponent<Image> ().fillAmount = MapManager.agent.policeModeTotalOpponents/5.0f;
			targetIndicator.fillAmount = MapManager.agent.policeModeTotalOpponents/5.0f;
		}
		// Plane (smash) mode: smash toBeDestroyed cars of the target color, allowing 25 seconds
		// each, so four cars give 100 seconds.
		if(gameType==(int)CHASE_GAME_TYPES.PLANE)
		{
			print ("dontShowSmashAlert" + dontShowSmashAlert);
			if(dontShowSmashAlert==0) 
			{
				StartCoroutine (showHelpPopUp ());
				print ("...dontShowSmashAlert" + dontShowSmashAlert);
			}
			totalLaps = 100;
			totalOpponents = 10;
			toBeDestroyed = MapManager.agent.smashCount;
			totalDestroyed = 0;
			targetColor = MapManager.agent.smashColor;
			gameTime = toBeDestroyed*25;
			actualGametime = gameTime;
			print ("currentLevel " + currentLevel);
			agent.raceStatus = (currentLevel>HELP_MAX_LEVELS || dontShowSmashAlert==1) ? 1 : 0;
			animateCamera = false;
			targetIndicator.gameObject.SetActive(false); 
			opponentBackPointer.gameObject.SetActive(false);
			lapArch.gameObject.SetActive(false);
			lapPopUpLabel.fontSize = (int)(lapPopUpLabel.fontSize*0.75f);
			StartCoroutine (showSmashedPopUp ());
			// Doubles the sideways drift that Update applies on bends.
			handlingMultiplier*=2;
		}
		// Outrun (shooting) mode: the timer counts up, and the best score is loaded so
		// checkWhetherReached can compare against it.
		if(gameType==(int)CHASE_GAME_TYPES.OUTRUN) 
		{
			print ("dontShowSmashAlert" + dontShowSmashAlert);
			if(dontShowSmashAlert==0) 
			{
				StartCoroutine (showHelpPopUp ());
				print ("...dontShowSmashAlert" + dontShowSmashAlert);
			}
			shootingBestScore = PlayerPrefs.GetInt("ShootingBestScore");
			totalLaps = 100;
			totalOpponents = 20;
			// The destroy target is 100000, so manageShooting's win check needs that many kills.
			toBeDestroyed = 100000;
			totalDestroyed = 0;
			targetColor = MapManager.agent.smashColor;
			popUpLabel.transform.gameObject.SetActive(false);
			print ("currentLevel " + currentLevel);
			agent.raceStatus = (currentLevel>HELP_MAX_LEVELS || dontShowSmashAlert==1) ? 1 : 0;
			animateCamera = false;
			targetIndicator.gameObject.SetActive(false); 
			opponentBackPointer.gameObject.SetActive(false);
			lapArch.gameObject.SetActive(false);
			lapPopUpLabel.fontSize = (int)(lapPopUpLabel.fontSize*0.75f);
			StartCoroutine (showSmashedPopUp ());
			handlingMultiplier*=2;
		}


		if (lapLength == 0) {lapLength = 5000;}
		targetLap = 0;
		fuel  = 105;
		health  = 3;
		int currentTheme = 1;
		for(int c=0;c<gamePlayCanvases.Length;c++)
		{
			gamePlayCanvases [c].gameObject.SetActive (true);
		}
		gameOverCanvas.gameObject.SetActive (false);
		print ("GameOverCanvas False");


		skyMaterial.mainTextureOffset = new Vector2 (0,skyMaterial.mainTextureOffset.y);
		skyMaterial.mainTexture = ThemeHolder.agent.skyTexture;
		GetComponent<Camera> ().backgroundColor = ThemeHolder.agent.skyColor;

		// First road block. roadBlockNumber moves on after each use, so the blocks come in prefab
		// order.
		road_111 = Instantiate (ThemeHolder.agent.roadPrefabs[roadBlockNumber++], new Vector3 (0, 0, 0), Quaternion.identity) as Transform;
		road_111.position = new Vector3(0,0,0);	
		// One full cycle of blocks, taking every prefab to be the first block's length. With 4
		// prefabs of 200 units, ll is 800.
		int ll = ThemeHolder.agent.roadPrefabs.Length * (int)road_111.GetComponent<Collider>().bounds.size.z;
		int rmndr = MapManager.agent.trackLength % ll;

		levelSpeed = MapManager.agent.levelPlayerSpeed;
		// Rounds the track length to the nearest whole cycle: 3000 over 800 gives 3 cycles with
		// 600 left over, which is more than 400, so lapLength is 3200; 2500 leaves 100, so 2400.
		lapLength = ll * ((MapManager.agent.trackLength / ll) + (rmndr > ll/2 ? 1 : 0));
		nextLapEnd = lapLength;
		// Puts the first block's near edge at the lap arch.
		road_111.position = new Vector3(0,0,lapArch.position.z+road_111.GetComponent<Collider>().bounds.size.z*0.5f);

		road_222 = Instantiate (ThemeHolder.agent.roadPrefabs[roadBlockNumber++], new Vector3 (0, 0, 0), Quaternion.identity) as Transform;
		// The second block starts directly ahead, overlapping 0.3 units so no gap shows.
		road_222.position = new Vector3(road_111.position.x,road_111.position.y,-0.3f+road_111.position.z+road_111.GetComponent<Collider>().bounds.size.z);
		// The last prefab goes directly behind the first block with the same 0.3 overlap;
		// moveRoads then cycles the blocks in the order 111, 222, 333.
		road_333 = Instantiate (ThemeHolder.agent.roadPrefabs[ThemeHolder.agent.roadPrefabs.Length-1], new Vector3 (0, 0, 0), Quaternion.identity) as Transform;
		road_333.position = new Vector3(road_111.position.x,road_111.position.y,0.3f+road_111.position.z-road_333.GetComponent<Collider>().bounds.size.z);
		int xmul = 1;
		float zcor = 10;
		// Builds a starting grid of four cars per row. Cars 1 and 2 of each row go left at x -7
		// and -4, and cars 3 and 4 go right at x 4.5 and 1.5. Each car is 0.1 further ahead than
		// the one before, and each new row is 15 units further: row 1 runs from z 10 to 10.3, row
		// 2 from 25.4.
		for(int i=1;i<=totalOpponents+extraOpponents;i++)
		{
			// Main opponents use prefabs 0 to 7; cars past totalOpponents are extra traffic and
			// use prefab 8 onward.
			int oppPrefab = Random.Range(0,8);
			if(i>totalOpponents)
			{
				oppPrefab = Random.Range(8,opponentPrefabs.Length);
			}
			Transform tempOpp = Instantiate (opponentPrefabs[oppPrefab], new Vector3 (-9.5f+xmul*3,0,zcor), Quaternion.identity) as Transform;
			if(i%4==1 || i%4==2) {tempOpp.position = new Vector3 (-10+xmul*3,0,zcor);}
			if(i%4==3 || i%4==0) {tempOpp.position = new Vector3 (13.5f-xmul*3,0,zcor);}
			tempOpp.parent = opponentsParent.transform;
			xmul++;
			if(i%4==0) {zcor += 15;xmul = 1;}
			zcor += 0.1f;
			Opponent tempOppDetails = tempOpp.GetComponent<Opponent> ();
			if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL || gameType==(int)CHASE_GAME_TYPES.OUTRUN)
			{
				// Maps car i to entry 15-i of the selected players, so car 1 takes entry 14 and
				// car 15 takes entry 0. Cars past 15 start again, so car 16 also takes entry 14;
				// the list needs at least 15 entries.
				int tempi = i;
				if(i>15) {tempi -= 15;}
				tempOppDetails.assignedIndex = Monitor.getSelectedPlayersIndexes()[15-tempi];
				tempOppDetails.name = Monitor.playerNames[tempOppDetails.assignedIndex];
			}
			// Cars in modes that don't set assignedIndex use whatever value their prefab carries.
			tempOpp.GetComponent<OppTextureManager> ().setTexture (tempOppDetails.assignedIndex%16);
			float tempSpeed = levelSpeed / 17.5f;
			tempOppDetails.maxSpeed = tempSpeed*Random.Range(0.55f,0.9f);
			// Speed bands set by grid order with integer division. With 15 opponents, cars 1 and 2
			// get 55 to 65 percent of levelSpeed/17.5, cars 3 to 6 get 65 to 75, cars 7 to 11 get
			// 75 to 85, and the rest 85 to 95.
			if(i<totalOpponents/4) {tempOppDetails.maxSpeed = tempSpeed*Random.Range(0.55f,0.65f);}
			else if(i<totalOpponents/2) {tempOppDetails.maxSpeed = tempSpeed*Random.Range(0.65f,0.75f);}
			else if(i<totalOpponents*0.75f) {tempOppDetails.maxSpeed = tempSpeed*Random.Range(0.75f,0.85f);}
			else {tempOppDetails.maxSpeed = tempSpeed*Random.Range(0.85f,0.95f);}
			if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL||gameType==(int)CHASE_GAME_TYPES.TIME)
				tempOppDetails.acceleration = tempOppDetails.maxSpeed * 0.003f;
			// Cop targets run at 95 percent of the player's top speed with the same acceleration,
			// and the player starts at half speed.
			if(gameType==(int)CHASE_GAME_TYPES.COP)
			{
				tempOppDetails.maxSpeed = player.maxSpeed * 0.95f;
				tempOppDetails.acceleration = player.acceleration;
				player.speed.z = player.maxSpeed*0.5f;
			}
			// Type 1 marks the car as extra traffic.
			if(i>totalOpponents)
			{tempOppDetails.type = 1;}
			Image tempDot = Instantiate (rankDot) as Image;
			tempDot.transform.SetParent(MapManager.agent.transform,false);
			tempDot.rectTransform.anchoredPosition  = new Vector2(0,0);
			tempOppDetails.rankDot = tempDot;
			// Smash and outrun cars run at 50 to 70 percent of the player's top speed, start 100
			// to 549 units further up the road, and get no rank dot. currDistance is set to match
			// the offset.
			if(gameType==(int)CHASE_GAME_TYPES.PLANE || gameType==(int)CHASE_GAME_TYPES.OUTRUN)
			{
				tempOppDetails.maxSpeed = player.maxSpeed*Random.Range(0.5f,0.7f);
				tempOppDetails.acceleration = tempOppDetails.maxSpeed*0.0015f;
				tempOppDetails.rankDot.gameObject.SetActive(false);
				int distanceOffset = Random.Range(100,550);
				tempOppDetails.transform.position = new Vector3 (tempOppDetails.transform.position.x,tempOppDetails.transform.position.y,tempOppDetails.transform.position.z+distanceOffset);
				tempOppDetails.currDistance = distanceOffset;
			}
		}
		// Ranks once before the first Update so previousRank starts at a real value.
		setRanks ();
		// The player's own rank line is twice as wide and colored green.
		Image tempLine = Instantiate (rankLine) as Image;
		tempLine.transform.SetParent(rankLineParent.transform);
		player.rankLine = tempLine;
		tempLine.rectTransform.anchoredPosition = new Vector2(5,-300);
		tempLine.rectTransform.sizeDelta = new Vector2(tempLine.rectTransform.sizeDelta.x*2,tempLine.rectTransform.sizeDelta.y); 
		tempLine.color = Color.green;
		// In cop mode every car starts parked out of play; spawnOneOpponent and spawnTraffic bring
		// them back one at a time.
		if(gameType==(int)CHASE_GAME_TYPES.COP) {hideOpponents();StartCoroutine(spawnTraffic());}
		// The camera becomes a child of the player's CameraParent and follows the car from there.
		transform.parent = player.transform.Find ("CameraParent");
		for(int sets=0;sets<MapManager.agent.coinSets.Length;sets++)
		{			
			// Spaces the sets evenly over the lap using integer division. With a lapLength of 3200
			// and 3 sets they land at 800, 1600 and 2400; any set whose first child is tagged Coin
			// is destroyed at once.
			Transform tempSet = Instantiate (MapManager.agent.coinSets[sets], new Vector3 (0, 0, (sets+1)*(lapLength/(MapManager.agent.coinSets.Length+1))), Quaternion.identity) as Transform;
			if(tempSet.GetChild(0).tag=="Coin") {Destroy(tempSet.gameObject);}
		}

		for(int c=0;c<totalCheckpoints;c++)
		{
			// Checkpoints use the same even spacing, 2.5 units up; outside time mode the count is
			// 0.
			Transform tempSet = Instantiate (checkpointPrefab, new Vector3 (0, 2.5f, (c+1)*(lapLength/(totalCheckpoints+1))), Quaternion.identity) as Transform;

		}

		if(animateCamera) {animateCameraAtBeginning();}
		if(AdsRemover.agent != null) {AdsRemover.agent.hideRemoveAdsButton ();}
		StartCoroutine(delayedCall());
		// Resets the gun to power 0, so the weapon bar starts at (0+1)/10 = 0.1.
		Monitor.currentPower = 0;
		Monitor.shouldFire = false;
		weaponBar.fillAmount = (Monitor.currentPower+1)/10.0f;
	}
	private Transform road_111,road_222,road_333;
	private Vector3 lapPopUpLabelScale;
	private Quaternion targetRotation;
	
	void Update ()
	{
		// In the macOS editor, firing is switched on every frame.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			Monitor.shouldFire = true;
		}
		if(isPaused==1) {return;}
		if(isPaused==0)
		{
		// While racing or finished, the timer counts up in criminal, time and outrun modes. In cop
		// and plane modes it counts down until winFlag is set; at zero the player is knocked out.
		if(raceStatus == 1 || raceStatus == 2) {
		if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL || gameType==(int)CHASE_GAME_TYPES.TIME || gameType==(int)CHASE_GAME_TYPES.OUTRUN)
		gameTime += Time.deltaTime;
		if(gameType==(int)CHASE_GAME_TYPES.COP || gameType==(int)CHASE_GAME_TYPES.PLANE) {
		if(winFlag==0) {gameTime -= Time.deltaTime;
			if(gameTime<0) {gameTime = 0;player.isKnockedOut = 1;}
		}}}}
		// The roads only scroll once the race has started, and input stops being read after the
		// finish.
		if(raceStatus!=0)
			moveRoads ();
		if(raceStatus!=2)
			setInputs ();
		setCamera ();
		setRanks ();
		checkWhetherReached();
		// Curved-world bend. Before the bend starts, the Y bias is the distance left to its start.
		// Inside the bend, Bend_Y shrinks with the fraction of the bend still ahead and the player
		// is pushed sideways; once it changes sign, the next bend is loaded.
		if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL || gameType==(int)CHASE_GAME_TYPES.TIME || (gameType==(int)CHASE_GAME_TYPES.COP && raceStatus!=0) || gameType==(int)CHASE_GAME_TYPES.PLANE || gameType==(int)CHASE_GAME_TYPES.OUTRUN)
		{
			if(bendStartDistance-player.distance>0)
			{
				controller._V_CW_Bias_Y = bendStartDistance-player.distance;
			}
			else
			{
				if(bend>0)
				{
					bend = 0;
					bend-=player.speed.z/50;
					skyMaterial.mainTextureOffset = new Vector2 (skyMaterial.mainTextureOffset.x+player.speed.z/1000,skyMaterial.mainTextureOffset.y);
					if(bend<0)
					{
						bend=0;
					}
				}
				else if(bend ==0){
					
					if (controller._V_CW_Bend_Y > 0) {
						// Fraction of the bend still ahead: with start 1000, end 1400 and distance
						// 1100, Bend_Y is 0.75. It goes below 0 once the player passes 1400.
						controller._V_CW_Bend_Y = (bendEndDistance - player.distance) / (bendEndDistance - bendStartDistance);
						targetRotation = new Quaternion (transform.rotation.x, 0, controller._V_CW_Bend_Y * -0.2f, transform.rotation.w);
						skyMaterial.mainTextureOffset = new Vector2 (skyMaterial.mainTextureOffset.x + player.speed.z / 1000, skyMaterial.mainTextureOffset.y);
						if (raceStatus == 1 && winFlag==0) {
							// Pushes the player toward +x by handlingMultiplier, scaled by the
							// share of top speed, so faster driving drifts harder. This does not
							// happen after a win.
							player.transform.position = Vector3.Lerp (player.transform.position, new Vector3 (player.transform.position.x + handlingMultiplier, player.transform.position.y, player.transform.position.z), Time.deltaTime * 4 * (player.speed.z / player.maxSpeed));
						}
						if (controller._V_CW_Bend_Y < 0) {
							MapManager.agent.loadNextBend ();
							controller._V_CW_Bias_Y = bendStartDistance - player.distance;
							controller._V_CW_Bend_Y = bend;
						}
					}
				}



				if(bend<0)
				{
					bend = 0;
					bend+=player.speed.z/50;
					skyMaterial.mainTextureOffset = new Vector2 (skyMaterial.mainTextureOffset.x-player.speed.z/1000,skyMaterial.mainTextureOffset.y);
					if(bend>0)
					{
						bend=0;
					}
				}
				else if(bend ==0){
					if (controller._V_CW_Bend_Y < 0) {
						// The same fade for a bend in the other direction; the sign is flipped so
						// Bend_Y rises from -1 toward 0.
						controller._V_CW_Bend_Y = -(bendEndDistance - player.distance) / (bendEndDistance - bendStartDistance);
						targetRotation = new Quaternion (transform.rotation.x, 0, controller._V_CW_Bend_Y * -0.2f, transform.rotation.w);
						skyMaterial.mainTextureOffset = new Vector2 (skyMaterial.mainTextureOffset.x - player.speed.z / 1000, skyMaterial.mainTextureOffset.y);
						if (raceStatus == 1 && winFlag==0) {
							player.transform.position = Vector3.Lerp (player.transform.position, new Vector3 (player.transform.position.x - handlingMultiplier, player.transform.position.y, player.transform.position.z), Time.deltaTime * 4 * (player.speed.z / player.maxSpeed));
						}
						if (controller._V_CW_Bend_Y > 0) {
							MapManager.agent.loadNextBend ();
							controller._V_CW_Bias_Y = bendStartDistance - player.distance;
							controller._V_CW_Bend_Y = bend;
						}
					}
				}
			}
		}

		// Rolls the camera against the steering, 0.1 per unit of input, easing toward it at 5
		// times deltaTime.
		targetRotation = new Quaternion (transform.rotation.x, 0, inputHorizontal * -0.1f, transform.rotation.w);
		transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, Time.deltaTime * 5);

		// The managers run only after the race has left status 0.
		if(gameType==(int)CHASE_GAME_TYPES.COP && raceStatus!=0) {manageHPType();}
		if(gameType==(int)CHASE_GAME_TYPES.PLANE && raceStatus!=0) {manageSmashAndCrash();}
		if(gameType==(int)CHASE_GAME_TYPES.OUTRUN && raceStatus!=0) {manageShooting();}
	}

	/// <summary>
	/// Hides the "Level N" label after 3.5 seconds. In cop mode it first starts the help popup,
	/// unless that was turned off.
	/// </summary>
	IEnumerator hidePopUpLabel ()
	{
		if(gameType==(int)CHASE_GAME_TYPES.COP && dontShowPoliceChaseAlert==0) {StartCoroutine(showHelpPopUp());}
		yield return new WaitForSeconds (3.5f);
		popUpLabel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Loads the first bend a tenth of a second after Start, then plays the level's music looping.
	/// Level 7 with three tracks plays track 1.
	/// </summary>
	IEnumerator delayedCall ()
	{
		yield return new WaitForSeconds (0.1f);
		MapManager.agent.loadNextBend ();

		if (SoundBase.Instance != null) {

			int cl = currentLevel % SoundBase.Instance.gameplayMusics.Length;

			SoundBase.Instance.GetComponent<AudioSource> ().clip = SoundBase.Instance.gameplayMusics [cl];
			SoundBase.Instance.GetComponent<AudioSource> ().loop = true;
			SoundBase.Instance.GetComponent<AudioSource> ().Play ();
		}



	}

	/// <summary>
	/// The tween's target is the current position, so it moves nothing and ends after 2.5 seconds,
	/// when iTween calls setBehindPlayer on this object by name.
	/// </summary>
	void animateCameraAtBeginning ()
	{
		transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z);
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(transform.position.x,transform.position.y,transform.position.z),"time",2.5f,"easetype",iTween.EaseType.easeOutQuad,"oncomplete","setBehindPlayer","onCompleteTarget",gameObject));
	}

	public void shakeCamera ()
	{
		// Moves the camera 30 units forward over one second.
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(transform.position.x,transform.position.y,transform.position.z+30),"time",1f,
			"easetype",iTween.EaseType.easeOutSine));
	}

	/// <summary>
	/// The pointer is unparented first so the position is set in world space, 2 units above t, then
	/// parented to t so it follows it.
	/// </summary>
	public void setPointer (Transform t)
	{
		pointer.parent = null;
		pointer.position = new Vector3 (t.position.x,t.position.y+2,t.position.z);
		pointer.parent = t;
	}

	/// <summary>
	/// Picks the bend side from the sign of bendAngle. A negative angle puts the signs at maxX+2, a
	/// positive one at minX-2, and bend is forced to +1 or -1. For example, an angle of 30 gives
	/// (30-90)/40 = -1.5, so bend is -1. An angle of exactly 0 keeps the old bend and puts the
	/// signs at x 0.
	/// </summary>
	public void setBend ()
	{
		float bendX = 0;
		if(agent.bendAngle<0)
		{
			bend = (90+agent.bendAngle)/40;
			bendX = maxX+2;
		}
		if(agent.bendAngle>0)
		{
			bend = (agent.bendAngle-90)/40;
			bendX = minX-2;
		}
		if(bend>0) {bend = 1;} else {bend = -1;}
		controller._V_CW_Bend_X = 0.01f;
		controller._V_CW_Bend_Y = bend;
		float startDistance = bendStartDistance-player.distance;
		float endDistance = bendEndDistance-player.distance;
		Transform sign1 = Instantiate(signBoardPrefab,new Vector3(bendX,0,(100+startDistance+endDistance)/2),Quaternion.identity) as Transform;
		sign1.parent = signBoardsParent.transform;
		// One board per 25 units of bend length, placed on both sides of a central board. A
		// 400-unit bend gives 16, so 8 on each side of the center, spaced (100+400)/16 = 31.25
		// apart. A bend under 25 units gets only the central board.
		int signCount = (int)(endDistance-startDistance)/25;
		for(int i=1;i<=signCount/2;i++)
		{
			Transform sign2 = Instantiate(signBoardPrefab,new Vector3(bendX,0,(100+startDistance+endDistance)/2+i*((100+endDistance-startDistance)/signCount)),Quaternion.identity) as Transform;
			Transform sign3 = Instantiate(signBoardPrefab,new Vector3(bendX,0,(100+startDistance+endDistance)/2-i*((100+endDistance-startDistance)/signCount)),Quaternion.identity) as Transform;
			sign2.parent = signBoardsParent.transform;
			sign3.parent = signBoardsParent.transform;
			// Boards on the +x side are turned 180 degrees to face the road.
			if(bendX>0) 
			{
				sign2.eulerAngles = new Vector3(sign2.eulerAngles.x,180,sign2.eulerAngles.z);
				sign3.eulerAngles = new Vector3(sign3.eulerAngles.x,180,sign3.eulerAngles.z);	
			}
		}
		if(bendX>0){sign1.eulerAngles = new Vector3(sign1.eulerAngles.x,180,sign1.eulerAngles.z);}
	}

	/// <summary>
	/// Cop-mode upkeep each frame: spawning the first target, the camera lock during close-ups, the
	/// time warning, the pointer to a target left behind, and the autopilot after a win.
	/// </summary>
	void manageHPType ()
	{
		// Runs once: enableSpawningOpponents sets the flag to 1 and this sets it to 2.
		if(oppSpawnFlag==1)
		{
			oppSpawnFlag=2;
			StartCoroutine(spawnOneOpponent());
		}
		if(speedFlag!=0)
		{
			inputHorizontal = 0;
			// During the spawn pan, or while the target is in the air, both cars crawl at 0.3 and
			// the camera stays aimed at the target.
			if(speedFlag==2)
			{player.speed.z = 0.3f;targetOpponent.GetComponent<Opponent>().speed.z = 0.3f;}	
			if(targetOpponent.GetComponent<RollOn>().isInAir==1) {player.speed.z = 0.3f;targetOpponent.GetComponent<Opponent>().speed.z = 0.3f;}
			transform.LookAt(targetOpponent);
		}
		// Shows "Time's up" once, when ten seconds or fewer remain, using the player's fuelLowFlag
		// as the guard. The label is hidden again if the time goes back above ten.
		if(gameTime <= 10)
		{
			if(!popUpLabel.IsActive() && player.fuelLowFlag==0)
			{
				popUpLabel.text = "Time's up";
				popUpLabel.gameObject.SetActive(true);
				player.fuelLowFlag = 1;
				if(SoundBase.Instance!=null)
				{
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.fuelLow);
				}
			}
		}
		else
		{
			if(player.fuelLowFlag==1 && agent.popUpLabel.IsActive())
			{
				agent.popUpLabel.gameObject.SetActive(false);
			}
		}
		if(targetOpponent != null)
		{
			// The pointer shows only for a target that is still alive and behind the player; it
			// tracks the target's x.
			if(targetOpponent.position.z < player.transform.position.z && targetOpponent.GetComponent<Opponent>().health>0)
			{
				opponentBackPointer.gameObject.SetActive(true);
				opponentBackPointer.position = new Vector3(targetOpponent.position.x,opponentBackPointer.position.y,opponentBackPointer.position.z);
			}
			else {opponentBackPointer.gameObject.SetActive(false);}
		}
		else {opponentBackPointer.gameObject.SetActive(false);}
		// After a win the car is held at full throttle, the light turns to the player's heading,
		// and the camera slides back 0.002 local units per frame.
		if(winFlag==1) 
		{
			inputVertical = 1;
			directionalLight.transform.eulerAngles = new Vector3(directionalLight.transform.eulerAngles.x,player.transform.eulerAngles.y,directionalLight.transform.eulerAngles.z);
			transform.localPosition += new Vector3(0,0,-0.002f);
		}
	}

	/// <summary>
	/// Smash-mode upkeep, with the same time warning as cop mode. Reaching the smash target starts
	/// the win sequence, whose first step sets winFlag so it starts only once.
	/// </summary>
	void manageSmashAndCrash ()
	{
		if(gameTime <= 10)
		{
			if(!popUpLabel.IsActive() && player.fuelLowFlag==0)
			{
				popUpLabel.text = "Time's up";
				popUpLabel.gameObject.SetActive(true);
				player.fuelLowFlag = 1;
				if(SoundBase.Instance!=null)
				{
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.fuelLow);
				}
			}
		}
		else
		{
			if(player.fuelLowFlag==1 && agent.popUpLabel.IsActive())
			{
				agent.popUpLabel.gameObject.SetActive(false);
			}
		}
		if(totalDestroyed>=toBeDestroyed && winFlag==0) 
		{
			StartCoroutine(displaySmashCrashStats());
		}
		if(winFlag==1) 
		{
			inputVertical = 1;
			inputHorizontal = 0;
			directionalLight.transform.eulerAngles = new Vector3(directionalLight.transform.eulerAngles.x,player.transform.eulerAngles.y,directionalLight.transform.eulerAngles.z);
		}
		// A knocked-out player cannot steer.
		if(player.isKnockedOut==1) {inputHorizontal = 0;}
		if(speedFlag!=0)
		{
			inputHorizontal = 0;
			if(speedFlag==2)
			{player.speed.z = 0.3f;targetOpponent.GetComponent<Opponent>().speed.z = 0.3f;}	
			if(targetOpponent.GetComponent<RollOn>().isInAir==1) {player.speed.z = 0.3f;targetOpponent.GetComponent<Opponent>().speed.z = 0.3f;}
			transform.LookAt(targetOpponent);
		}
	}

	/// <summary>
	/// Shooting-mode upkeep. The gun power follows the kill streak and a change of weapon sprite
	/// shows its popups.
	/// </summary>
	void manageShooting ()
	{
		if(totalDestroyed>=toBeDestroyed && winFlag==0) 
		{
			StartCoroutine(displaySmashCrashStats());
		}
		if(winFlag==1) 
		{
			inputVertical = 1;
			inputHorizontal = 0;
			directionalLight.transform.eulerAngles = new Vector3(directionalLight.transform.eulerAngles.x,player.transform.eulerAngles.y,directionalLight.transform.eulerAngles.z);
		}
		if(player.isKnockedOut==1) {inputHorizontal = 0;}

        if (Input.GetButtonDown("Jump")) {
			Monitor.currentPower++;
		}

        // Power is the streak divided by 3, capped at 9: a streak of 7 gives 2, a streak of 30
        // gives 9. The weapons array needs at least ten sprites.
        Monitor.currentPower = seriesDestroyedCount / 3;
        if (Monitor.currentPower > 9)
        {
            Monitor.currentPower = 9;
        }
        // The multiplier bar is redrawn only when the streak changes.
        if (seriesDestroyedCount != prevSeriesDestroyedCount)
        {
            StartCoroutine(SetMultipierBar());           
            prevSeriesDestroyedCount = seriesDestroyedCount;
        }
        // A new sprite pops in from zero scale. ResetWeaponScale sets full scale after 0.75
        // seconds, just after the 0.7-second tween.
        if (currentWeapon.sprite != weapons[Monitor.currentPower])
        {
            currentWeapon.sprite = weapons[Monitor.currentPower];
            currentWeapon.transform.localScale =Vector3.zero;
            iTween.Stop(currentWeapon.gameObject);
            iTween.ScaleTo(currentWeapon.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
            Invoke("ResetWeaponScale", 0.75f);


            // Power above 0 means an upgrade. The sprite changing to power 0 can only come from a
            // broken streak, so the red message is shown.
            if (Monitor.currentPower > 0) {
                weaponPopUpLabel.text = rewardWords[Random.Range(0, rewardWords.Length)];
                weaponPopUpLabel.transform.localScale = new Vector3(0, 0, 0);
                iTween.Stop(weaponPopUpLabel.gameObject);
                iTween.ScaleTo(weaponPopUpLabel.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
                iTween.ScaleTo(weaponPopUpLabel.gameObject, iTween.Hash("delay", 1.5f, "scale", Vector3.zero, "time", 0.4f, "easetype", iTween.EaseType.easeInBack));
                weaponNotifyLabel.color = new Color(0.392156869f, 1, 0.392156869f);
                weaponNotifyLabel.text = "Gun Upgraded";
            }
            else {
                weaponNotifyLabel.color = new Color(1,0.392156869f, 0.392156869f);
                weaponNotifyLabel.text = "Car Missed!\nGun downgraded to 1.";
            }
            weaponNotifyLabel.transform.localScale = new Vector3(0, 0, 0);
            iTween.Stop(weaponNotifyLabel.gameObject);
            iTween.ScaleTo(weaponNotifyLabel.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(weaponNotifyLabel.gameObject, iTween.Hash("delay", 2.5f, "scale", Vector3.zero, "time", 0.4f, "easetype", iTween.EaseType.easeInBack));

        }
        
    }

    /// <summary>
    /// Invoked by name from manageShooting.
    /// </summary>
    void ResetWeaponScale()
    {
        currentWeapon.transform.localScale = Vector3.one;
    }

    IEnumerator SetMultipierBar()
    {
        // Every third kill completes the bar. It is shown full for 0.7 seconds and then cleared; a
        // miss, which resets the series to 0, clears it at once.
        float fa = (float)(seriesDestroyedCount % 3)/ 3.0f;
        if (fa == 0 && seriesDestroyedCount > 0) { multiplierBar.fillAmount = 1; yield return new  WaitForSeconds(0.7f); multiplierBar.fillAmount = 0; }
        else { multiplierBar.fillAmount = fa; } 

        // Power 0 fills a tenth of the weapon bar and power 9 fills it all.
        weaponBar.fillAmount = (Monitor.currentPower+1)/10.0f;
    }

	/// <summary>
	/// Sets winFlag at once so the managers don't start this again. It then spawns eight win
	/// effects over 1.5 seconds and sets player.reached to 4 one second later, which
	/// checkWhetherReached turns into the game-over screen.
	/// </summary>
	IEnumerator displaySmashCrashStats ()
	{
		winFlag = 1;
		animateWinEffect ();animateWinEffect ();
		yield return new WaitForSeconds (0.5f);
		animateWinEffect ();animateWinEffect ();
		yield return new WaitForSeconds (0.5f);
		animateWinEffect ();animateWinEffect ();
		yield return new WaitForSeconds (0.5f);
		animateWinEffect ();animateWinEffect ();
		yield return new WaitForSeconds (1f);
		player.reached = 4;
	}
	void animateWinEffect ()
	{
		// Random offset around the player: up to 4 units to either side, 2 to 4.5 units up, and up
		// to 3 units forward or back.
		Instantiate(winEffect,player.transform.position+new Vector3(Random.Range(-4f,4f),Random.Range(2f,4.5f),Random.Range(-3f,3f)),Quaternion.identity);
	}
	/// <summary>
	/// Three seconds after cop setup, it lets manageHPType spawn the first target.
	/// </summary>
	IEnumerator enableSpawningOpponents ()
	{
		yield return new WaitForSeconds (3);
		oppSpawnFlag = 1;
	}
	/// <summary>
	/// Parks each car inactive at z 1000 with its rank dot hidden.
	/// </summary>
	void hideOpponents ()
	{
		for(int i=0;i<opponentsParent.transform.childCount;i++)
		{
			Opponent tempOppScript = opponentsParent.transform.GetChild(i).GetComponent<Opponent>();
			opponentsParent.transform.GetChild(i).gameObject.SetActive(false);
			tempOppScript.rankDot.gameObject.SetActive(false);
			tempOppScript.transform.position = new Vector3(tempOppScript.transform.position.x,tempOppScript.transform.position.y,1000f);
			tempOppScript.currDistance = 1000f;
		}
	}
	/// <summary>
	/// The next cop target is the child at index opponentsTakenDown, so child order is target
	/// order; the previous target is deactivated.
	/// </summary>
	IEnumerator spawnOneOpponent ()
	{
		if(targetOpponent!=null) {targetOpponent.gameObject.SetActive(false);}
		targetOpponent = opponentsParent.transform.GetChild(opponentsTakenDown);
		targetOpponent.gameObject.SetActive(true);
		targetOpponent.position = new Vector3(0,targetOpponent.position.y,player.transform.position.z+100);
		Opponent oppScript = targetOpponent.GetComponent<Opponent> ();
		oppScript.rankDot.gameObject.SetActive(true);
		spawnCount ++;
		// Each target is tougher than the one before: the first gets 17*2 = 34 health, the second
		// 51.
		if(gameType==(int)CHASE_GAME_TYPES.COP) {oppScript.health = 17*(spawnCount+1);oppScript.actualHealth = oppScript.health;}
		print ("oppScript.distance: " + oppScript.distance);
		oppScript.lap= player.lap;
		oppScript.speed.z = player.speed.z*0.9f;
		// Waits a moment before moving the target 300 units ahead in race distance.
		yield return new WaitForSeconds(0.02f);
		oppScript.currDistance = player.currDistance+300;
		oppScript.distance= player.distance+300;
		yield return new WaitForSeconds (1f);
		Vector3 positionBackUp = transform.localPosition;
		print ("Pos " + positionBackUp);
		Quaternion rotationBackUp = transform.rotation;
		// Flies the camera to 8 units behind and 2 above the target over one second, with both
		// cars slowed through speedFlag 2.
		iTween.MoveTo (gameObject, iTween.Hash	("position",new Vector3(targetOpponent.position.x,transform.position.y+2f,targetOpponent.position.z-8),
			"time",1));
		player.speedBackUp = player.speed.z;
		speedFlag = 2;
		yield return new WaitForSeconds (1f);
		whiteAlertBg.gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		// After three seconds the camera returns to its saved local position, the player's speed
		// and the camera rotation are restored, and the target is set to half the player's speed.
		iTween.MoveTo (gameObject, iTween.Hash ("position",positionBackUp,"time",1,"islocal",true));
		yield return new WaitForSeconds (1f);
		player.speed.z = player.speedBackUp;
		speedFlag = 0;
		transform.rotation = rotationBackUp;
		oppScript.speed.z = player.speed.z*0.5f;
	}
	/// <summary>
	/// Brings the extra traffic cars in one every six seconds. Each goes 80 to 149 units ahead at a
	/// random lane x, at 20 to 40 percent of the player's top speed, with a race-distance gap of
	/// 700 to 1499. The coroutine ends after the last car.
	/// </summary>
	public IEnumerator spawnTraffic ()
	{
		print("spawnTraffic");
		Transform tempOpponent = null;
		for(int j=totalOpponents;j<opponentsParent.transform.childCount;j++)
		{
			Opponent oppScript = opponentsParent.transform.GetChild(j).GetComponent<Opponent> ();
			opponentsParent.transform.GetChild(j).gameObject.SetActive(false);
			if(!oppScript.transform.gameObject.activeInHierarchy) 
			{
				tempOpponent = opponentsParent.transform.GetChild(j);
				tempOpponent.gameObject.SetActive(true);
				tempOpponent.position = new Vector3(Random.Range(minX,maxX),tempOpponent.position.y,player.transform.position.z+100+Random.Range(-20,50));
				print("oppX: "+tempOpponent.position.x);
				Opponent oppScript2 = tempOpponent.GetComponent<Opponent> ();
				oppScript2.lap= player.lap;
				float oppSpd = player.maxSpeed*Random.Range(0.2f,0.4f);
				oppScript2.maxSpeed = oppSpd; 
				oppScript2.speed.z = oppSpd;
				oppScript2.rankDot.gameObject.SetActive(false);

				// Traffic cars show no health bar and no pointer.
				oppScript2.healthBar.parent.gameObject.SetActive(false);
				oppScript2.pointer.gameObject.SetActive(false);
				yield return new WaitForSeconds(0.02f);
				int gap = 700+Random.Range(0,800);
				oppScript2.currDistance = player.currDistance+gap;
				oppScript2.distance= player.distance+gap;
				yield return new WaitForSeconds (6);
			}
		}
	}
	/// <summary>
	/// Takedown close-up for the current target. The target and player speeds are saved, the target
	/// is slowed to 0.3, and the takedown count goes up; in cop mode totalDestroyed also goes up.
	/// </summary>
	public IEnumerator focusDamagedOpponent()
	{
		Quaternion rotationBackUp = transform.rotation;
		Vector3 positionBackUp = transform.localPosition;
		float yCor = transform.position.y;
		opponentsParent.transform.GetChild(opponentsTakenDown).GetComponent<Opponent>().speedBackUp = opponentsParent.transform.GetChild(opponentsTakenDown).GetComponent<Opponent>().speed.z;
		opponentsParent.transform.GetChild(opponentsTakenDown).GetComponent<Opponent>().speed.z = 0.3f;
		speedFlag = 3;
		player.speedBackUp = player.speed.z;

		opponentsTakenDown++;
		if(gameType==(int)CHASE_GAME_TYPES.COP) {totalDestroyed++;}
		targetIndicator.transform.GetChild (0).GetComponent<Image> ().fillAmount -= 0.2f;

        float waitTime;
        if (gameType == (int)CHASE_GAME_TYPES.COP) waitTime = 2f;
        else waitTime = 1.3f;
		// After 2 seconds in cop mode, or 1.3 otherwise, the camera and player speed are restored.
		yield return new WaitForSeconds (waitTime);
		transform.rotation = rotationBackUp;transform.localPosition = positionBackUp;
		if(gameType==(int)CHASE_GAME_TYPES.COP) {StartCoroutine (showTakeDownPopUp ());}
		player.speed.z = player.speedBackUp;
		speedFlag = 0;

		// The final takedown runs the win effects for 3 seconds and then sets player.reached to 4.
		if(opponentsTakenDown>=totalOpponents)
		{
			winFlag = 1;
			animateWinEffect ();animateWinEffect ();
			yield return new WaitForSeconds (0.5f);
			animateWinEffect ();animateWinEffect ();
			yield return new WaitForSeconds (0.5f);
			animateWinEffect ();animateWinEffect ();
			yield return new WaitForSeconds (0.5f);
			animateWinEffect ();animateWinEffect ();
			yield return new WaitForSeconds (1.5f);
			player.reached = 4;
			print ("finish");
		}
		yield return new WaitForSeconds (2);
		// Otherwise the next cop target spawns two seconds later.
		if(opponentsTakenDown<totalOpponents && gameType==(int)CHASE_GAME_TYPES.COP)
		{StartCoroutine(spawnOneOpponent());}
	}

	/// <summary>
	/// Rank is 1 plus the number of cars strictly further along. With the player at 500 and
	/// opponents at 700 and 300, the player is 2nd and the opponents are 1st and 3rd; equal
	/// distances share a rank. Once player.reached is 2, opponents no longer count the player.
	/// </summary>
	void setRanks ()
	{
		player.rank = 1;
		for(int i=0;i<opponentsParent.transform.childCount;i++)
		{
			Opponent oppScript = opponentsParent.transform.GetChild(i).GetComponent<Opponent> ();
			if(oppScript.distance>player.distance) {player.rank++;}
			oppScript.rank = 1;
			for(int j=0;j<opponentsParent.transform.childCount;j++)
			{
				Opponent oppScript2 = opponentsParent.transform.GetChild(j).GetComponent<Opponent> ();
				if(oppScript2.distance>oppScript.distance) {oppScript.rank++;}
			}
			if(player.distance>oppScript.distance && player.reached!=2) {oppScript.rank++;}
		}
		// On the first call it records the rank without showing the popup.
		if(previousRank==0) 
		{
			previousRank = player.rank;
			positionPopUpLabel.gameObject.SetActive(false);
		}
		// Rank and lap popups appear only in criminal and time modes.
		if(player.rank!=previousRank && gameType !=(int)CHASE_GAME_TYPES.COP && gameType !=(int)CHASE_GAME_TYPES.PLANE && gameType !=(int)CHASE_GAME_TYPES.OUTRUN) 
		{
			// Started and stopped by name, so a new popup stops the earlier one before it can hide
			// the label early.
			StopCoroutine("showPositionPopUp");
			StartCoroutine ("showPositionPopUp");
			previousRank = player.rank;
		}
		if(player.lap!=previousLap && gameType !=(int)CHASE_GAME_TYPES.COP&& gameType !=(int)CHASE_GAME_TYPES.PLANE && gameType !=(int)CHASE_GAME_TYPES.OUTRUN)
		{
			StopCoroutine("showLapPopUp");
			StartCoroutine ("showLapPopUp");
			previousLap = player.lap;
		}
		// In time mode, both position alerts blink while the player is in last place.
		if(gameType==(int)CHASE_GAME_TYPES.TIME && raceStatus==1)
		{
			if(player.rank == totalOpponents+1)
			{
				if(positionAlert.transform.GetComponent<UIBlink>()==null) {positionAlert.gameObject.AddComponent<UIBlink>();}
			}
			else
			{
				if(positionAlert.transform.GetComponent<UIBlink>()!=null) 
				{Destroy(positionAlert.transform.GetComponent<UIBlink>());positionAlert.transform.GetComponent<Image>().enabled = false;}
			}
			if(player.rank == totalOpponents+1)
			{
				if(positionAlertBg.transform.GetComponent<UIBlink>()==null) {positionAlertBg.gameObject.AddComponent<UIBlink>();}
			}
			else
			{
				if(positionAlertBg.transform.GetComponent<UIBlink>()!=null) 
				{Destroy(positionAlertBg.transform.GetComponent<UIBlink>());positionAlertBg.transform.GetComponent<Image>().enabled = false;}
			}
		}
		if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL || gameType==(int)CHASE_GAME_TYPES.TIME)
		{
			if(player.reached==2)
			{
				// When the player finishes with reached=2, the names below the player's slot shift
				// up once, on the frame the race ends, and the player is written into last place
				// (16); from then on the rivals no longer count the player ahead of them. This
				// assumes the names array has at least 16 entries.
				if(raceStatus==1)
				for(int f=player.rank-1;f<15;f++)
				{
					RankPalletsManager.agent.namesAsPerPositions[f] = RankPalletsManager.agent.namesAsPerPositions[f+1];
				}
				player.rank = 16;
				RankPalletsManager.agent.namesAsPerPositions[player.rank-1] = player.name;
			}
		}
		// Cop, smash and shooting modes use fixed ranks for the results: 2 while playing, 1 after
		// a win (reached 4), 10 after a loss (reached -4, or -5 in smash and shooting). A loss in
		// those two modes also sets the timer to 0.
		if(gameType==(int)CHASE_GAME_TYPES.COP)
		{
			player.rank = 2;
			if(targetOpponent!=null) {targetOpponent.GetComponent<Opponent>().rank = 1;}
			if(player.reached==-4) {player.rank = 10;}
			if(player.reached==4) {player.rank = 1;}
		}
		if(gameType==(int)CHASE_GAME_TYPES.PLANE || gameType==(int)CHASE_GAME_TYPES.OUTRUN)
		{
			player.rank = 2;
			if(player.reached==-4) {gameTime = 0;player.rank = 10;}
			if(player.reached==-5) {gameTime = 0;player.rank = 10;}
			if(player.reached==4) {player.rank = 1;}
		}
	}
	/// <summary>
	/// Shows the takedown count and how many are left, or the completion text, for three seconds.
	/// </summary>
	public IEnumerator showTakeDownPopUp ()
	{
		if(opponentsTakenDown>=totalOpponents) {lapPopUpLabel.text = "All Takedowns Complete";} else
			{lapPopUpLabel.text = "Takedowns: "+opponentsTakenDown+"\n"+ (totalOpponents - opponentsTakenDown)+" remaining";}
		lapPopUpLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds (3);lapPopUpLabel.gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows the smash or shooting status. Before any kill, the intro text stays up (lapPopUpFlag
	/// 1) until the player accelerates; otherwise the label hides after three seconds. "Crashed"
	/// enlarges the font by 1.5 times.
	/// </summary>
	public IEnumerator showSmashedPopUp ()
	{
		print("showSmashedPopUp: "+player.isKnockedOut);
		lapPopUpFlag = 0;
		if(player.isKnockedOut==1) 
		{
			lapPopUpLabel.fontSize = (int)(lapPopUpLabel.fontSize*1.5f);
			lapPopUpLabel.text = "Crashed";print("Smash In Shootin");
		} 
		else if(totalDestroyed == 0)                    
		{
			if(gameType==(int)CHASE_GAME_TYPES.PLANE){lapPopUpLabel.text = "Smash "+toBeDestroyed+" cars\n in "+gameTime+" seconds.";}
			if(gameType==(int)CHASE_GAME_TYPES.OUTRUN){lapPopUpLabel.text = "Shoot all the cars \non the way.";}
			print("showing...");lapPopUpFlag = 1;
		}
		else if(totalDestroyed == toBeDestroyed)        {lapPopUpLabel.text = "Target\nAchieved";}
		else                                            {lapPopUpLabel.text = "Smashed: "+totalDestroyed+"\n"+ (toBeDestroyed - totalDestroyed)+" remaining";}
		lapPopUpLabel.transform.localScale = Vector3.zero;
		lapPopUpLabel.gameObject.SetActive(true);
		iTween.ScaleTo(lapPopUpLabel.gameObject,iTween.Hash("scale",lapPopUpLabelScale,"time",0.7f,"easetype",iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (3);
		if(lapPopUpFlag==0) {lapPopUpLabel.gameObject.SetActive(false);}
	}
	/// <summary>
	/// Shows the help panel only in cop and smash modes on levels up to HELP_MAX_LEVELS. It waits
	/// one frame first, then scales the panel in over one second; DisableHelp closes it.
	/// </summary>
	public IEnumerator showHelpPopUp ()
	{
		print ("Inside showHelpPopUp "+currentLevel);
		float alertHoldDur = 2.5f;
		yield return null;
		if(gameType==(int)CHASE_GAME_TYPES.COP || gameType==(int)CHASE_GAME_TYPES.PLANE) 
		{
			if(currentLevel<=HELP_MAX_LEVELS) 
			{
				helpAlert.gameObject.SetActive(true);
				helpAlert.GetComponentInChildren<Text>().text = (gameType==(int)CHASE_GAME_TYPES.PLANE) ? crashHelp : policeChaseHelp; 
				helpAlert.GetComponentInChildren<RawImage>().texture = (gameType==(int)CHASE_GAME_TYPES.PLANE) ? instructions[0] : instructions[1]; 
				helpAlert.localPosition = new Vector3(0,0,0);
				helpAlert.localScale = Vector3.zero;
				Vector3 pos = new Vector3(0,0,0);
				iTween.ScaleTo(helpAlert.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1,"easetype",iTween.EaseType.easeOutBack));
				iTween.MoveTo(helpAlert.gameObject,iTween.Hash("position",pos,"time",1,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
				yield return new WaitForSeconds (1);
			}
		}
	}
	/// <summary>
	/// Shows the remaining count in red for three seconds after a wrong car is smashed.
	/// </summary>
	public IEnumerator showWrongSmashedPopUp ()
	{
		print("showSmashedPopUp: "+player.isKnockedOut);
		lapPopUpLabel.color = Color.red;
		lapPopUpLabel.text = "Wrong Smash!\n"+(toBeDestroyed-totalDestroyed)+" remaining";
		lapPopUpLabel.transform.localScale = Vector3.zero;
		lapPopUpLabel.gameObject.SetActive(true);
		iTween.ScaleTo(lapPopUpLabel.gameObject,iTween.Hash("scale",lapPopUpLabelScale,"time",0.7f,"easetype",iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds (3);
		lapPopUpLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Started and stopped by name from setRanks, so only one runs at a time.
	/// </summary>
	IEnumerator showPositionPopUp ()
	{
		positionPopUpLabel.text = "" + player.rank;
		positionPopUpLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds (1);
		positionPopUpLabel.gameObject.SetActive(false);
	}
	IEnumerator showLapPopUp ()
	{
		// The last lap reads "Last Lap"; other laps show their number.
		if(player.lap==totalLaps) {lapPopUpLabel.text = "Last Lap";} else {lapPopUpLabel.text = "Lap "+player.lap;}
		lapPopUpLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds (3);
		lapPopUpLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// On mobile, or while isRemote is set, steering comes from the touch buttons or the tilt. On
	/// desktop it comes from the input axes, which also set the throttle.
	/// </summary>
	void setInputs()
	{
		if(Input.GetAxis("Horizontal")!=0 || Input.GetAxis("Vertical")!=0) {isRemote = false;}
		if(isRemote || Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.WP8Player)
		{
			if(control_type==CONTROLS_TYPE.Touch)
			{
				// Touch steering rises 0.07 per frame while a button is held, and can pass ±1 by
				// up to one step. Once released it falls back 0.1 per frame, so from 1 it reaches
				// 0 in ten frames.
				if(inputRLButtons == 1 && inputHorizontal<1) {inputHorizontal+=0.07f;}
				if(inputRLButtons == -1 && inputHorizontal>-1) {inputHorizontal-=0.07f;}
				if(inputRLButtons == 0)
				{
					if(inputHorizontal>0)
					{
						inputHorizontal-=0.1f;
						if(inputHorizontal<0) 
						{inputHorizontal=0;}
					}
					if(inputHorizontal<0)
					{
						inputHorizontal+=0.1f;
						if(inputHorizontal>0) 
						{inputHorizontal=0;}
					}
				}
			}
			else if(control_type==CONTROLS_TYPE.Tilt)
			{
				// Tilt ignores readings within 0.01 and doubles the rest.
				if(Input.acceleration.x>0.01 || Input.acceleration.x<-0.01)
				{
					inputHorizontal = Input.acceleration.x*2;
				}
				else {inputHorizontal = 0;}
			}
		}
		else
		{
			if(gameType==(int)CHASE_GAME_TYPES.CRIMINAL) {inputHorizontal = Input.GetAxis ("Horizontal")*1.33f;} else{inputHorizontal = Input.GetAxis ("Horizontal")*2;}
			inputVertical = Input.GetAxis ("Vertical");
			if(Input.GetAxis ("Vertical")>0) {inputFlag = 1;}
		}
		// In outrun mode the car drives at full throttle until a forward key is first pressed.
		if(gameType==(int)CHASE_GAME_TYPES.OUTRUN && inputFlag==0) {inputVertical = 1f;}
		// The first throttle after the intro text hides it.
		if(raceStatus==1 && inputVertical>0 && lapPopUpLabel.gameObject.activeSelf && lapPopUpFlag==1) 
		{lapPopUpLabel.gameObject.SetActive(false);}
	}

	void setCamera()
	{
		// The field of view widens with speed, from 65 at rest to 70 at top speed; half speed
		// gives 67.5.
		GetComponent<Camera> ().fieldOfView = 65 + 5*(player.speed.z/player.maxSpeed);
	}

	/// <summary>
	/// The world scrolls instead of the player: each frame, the road blocks and lap arch move back
	/// by the player's z speed.
	/// </summary>
	void moveRoads()
	{
		road_111.position = new Vector3(road_111.position.x,road_111.position.y,road_111.position.z - (player.speed.z));
		road_222.position = new Vector3(road_222.position.x,road_222.position.y,road_222.position.z - (player.speed.z));
		road_333.position = new Vector3(road_333.position.x,road_333.position.y,road_333.position.z - (player.speed.z));
		lapArch.position = new Vector3(lapArch.position.x,lapArch.position.y,lapArch.position.z - (player.speed.z));
		// The lap arch is moved ahead to the next lap end once it is 10 units behind, and the
		// finish arch replaces the start arch on the last lap.
		if(lapArch.position.z<=-10f)
		{
			lapArch.position = new Vector3(lapArch.position.x,lapArch.position.y,nextLapEnd - player.distance);
			nextLapEnd += lapLength;
			targetLap ++;
			if(player.lap == totalLaps)
			{
				startArch.gameObject.SetActive(false);
				finishArch.gameObject.SetActive(true);
			}
		}

		// A block more than 200 units plus half its length behind is replaced by the next prefab,
		// placed just past the frontmost block with a 0.3 overlap.
		if(road_111.position.z < -(200 + road_111.GetComponent<Collider>().bounds.size.z/2))
		{
			Destroy (road_111.gameObject);
			road_111 = Instantiate (ThemeHolder.agent.roadPrefabs[roadBlockNumber++], new Vector3 (road_333.position.x, road_333.position.y, road_333.position.z + road_333.GetComponent<Collider>().bounds.size.z), Quaternion.identity) as Transform;
			road_111.position = new Vector3(road_333.position.x,road_333.position.y,-0.3f+road_333.position.z+road_333.GetComponent<Collider>().bounds.size.z);
		}

		if(road_222.position.z < -(200 + road_222.GetComponent<Collider>().bounds.size.z/2))
		{
			Destroy (road_222.gameObject);
			road_222 = Instantiate (ThemeHolder.agent.roadPrefabs[roadBlockNumber++], new Vector3 (road_111.position.x, road_111.position.y, road_111.position.z + road_111.GetComponent<Collider>().bounds.size.z), Quaternion.identity) as Transform;
			road_222.position = new Vector3(road_111.position.x,road_111.position.y,-0.3f+road_111.position.z+road_111.GetComponent<Collider>().bounds.size.z);
		}

		if(road_333.position.z < -(200 + road_333.GetComponent<Collider>().bounds.size.z/2))
		{
			Destroy (road_333.gameObject);
			road_333 = Instantiate (ThemeHolder.agent.roadPrefabs[roadBlockNumber++], new Vector3 (road_222.position.x, road_222.position.y, road_222.position.z + road_222.GetComponent<Collider>().bounds.size.z), Quaternion.identity) as Transform;
			road_333.position = new Vector3(road_222.position.x,road_222.position.y,-0.3f+road_222.position.z+road_222.GetComponent<Collider>().bounds.size.z);
		}
		// The prefab index wraps to 0 when it reaches the array length.
		if (roadBlockNumber == ThemeHolder.agent.roadPrefabs.Length) {
			roadBlockNumber = 0;
		}
	}
	/// <summary>
	/// Runs once per race, on the first frame the player has a nonzero reached value while racing.
	/// It saves the cop total and the shooting best score, then sets raceStatus to 2 and swaps the
	/// gameplay canvases for the game-over canvas.
	/// </summary>
	void checkWhetherReached ()
	{
		if(player.reached != 0 && raceStatus == 1)
		{

			if(gameType==(int)CHASE_GAME_TYPES.COP)
			{
				// Adds this race's takedowns to a running PlayerPrefs total and reports that
				// total.
				PlayerPrefs.SetInt("TotalChasedByPolice",PlayerPrefs.GetInt("TotalChasedByPolice")+totalDestroyed);
				if(LocalGCManager.agent!=null) {
					LocalGCManager.agent.ReportScore (PlayerPrefs.GetInt("TotalChasedByPolice"), LocalGCManager.LEADERBOARD_ID_POLICE); 
				}
			}
			if(gameType==(int)CHASE_GAME_TYPES.OUTRUN)
			{

				if(shootingBestScore<shootingScore)
				{
					shootingBestScore = shootingScore;
                    PlayerPrefs.SetInt("ShootingBestScore", shootingBestScore);
					if(LocalGCManager.agent!=null) {
						LocalGCManager.agent.ReportScore(shootingBestScore, LocalGCManager.LEADERBOARD_ID_SHOOTING); 
					}
				}
			}
			raceStatus = 2;
			inputHorizontal = 0;
			for (int i = 0; i < gamePlayCanvases.Length; i++) {
				gamePlayCanvases [i].gameObject.SetActive (false);
			}
			gameOverCanvas.gameObject.SetActive (true);
            print("Activeeeeeeeeeeeeeeee");
        }
	}

	/// <summary>
	/// Formats minutes, seconds and hundredths as two digits each: 125.437 gives "02:05:43".
	/// </summary>
	public string getTimeString(float givenTime)
	{
		int minutes = (int)givenTime/60;
		int seconds = (int)givenTime%60;
		int millis = (int)(givenTime*100)%100;
		string timeString,sec,mil;
		timeString = "" + minutes;
		sec = "" + seconds;
		mil = "" + millis;
		if(minutes<10) {timeString = "0" + minutes;}
		if(seconds<10) {sec = "0" + seconds;}
		if(millis<10) {mil = "0" + millis;}

		return "" + timeString + ":" + sec + ":" + mil;
	}

	/// <summary>
	/// Sets knockOutFlag and plays the checkpoint sound if SoundBase is present.
	/// </summary>
	public void knockOutLastOne()
	{
		knockOutFlag = 1;
        print("knockOutLastOne...");
        if (SoundBase.Instance != null)
        {
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.checkpoint);
        }
    }
	public void popUpKOLabel ()
	{
		// Placed centered at 85 percent of the screen height and scaled to a 768-pixel height, so
		// a 1536-pixel screen doubles it.
		RectTransform koLabel = Instantiate(koLabelPrefab, new Vector2 (Screen.width/2f, Screen.height*0.85f), koLabelPrefab.rotation) as RectTransform;
		koLabel.SetParent(gamePlayCanvases[0]);
		koLabel.localScale*=Screen.height/768f;
		Text tempLabel = koLabel.transform.GetComponent<Text>();
		if(player.isKnockedOut==1) {tempLabel.text = "knocked-out";tempLabel.color = Color.red;}
		else{tempLabel.text = "opponent "+(totalOpponents+1)+" knocked-out";tempLabel.color = Color.green;}
	}

	/// <summary>
	/// Pauses Update and shows the help panel; Resume closes it.
	/// </summary>
	public void Help()
	{
		
		isPaused = 1;
		StartCoroutine (showHelpPopUp());


	}

	public void Resume()
	{

		StartCoroutine (DisableHelp());
	}

	/// <summary>
	/// Shrinks the help panel over one second, then hides it, starts the race (raceStatus 1) and
	/// unpauses. It is also what starts levels that waited at status 0 for the help.
	/// </summary>
	public IEnumerator DisableHelp()
	{
		yield return null;
		iTween.ScaleTo(helpAlert.gameObject,iTween.Hash("scale",Vector3.zero,"time",1,"easetype",iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (1.2f);
		helpAlert.gameObject.SetActive(false);
		agent.raceStatus = 1;
		isPaused = 0;

	}

	/// <summary>
	/// Turns off the help for smash and shooting modes, or for cop mode, for the rest of the
	/// session, then resumes.
	/// </summary>
	public void DontshowAgain()
	{
		print ("GameType " + gameType);
		if(gameType==(int)CHASE_GAME_TYPES.PLANE || gameType==(int)CHASE_GAME_TYPES.OUTRUN) {dontShowSmashAlert = 1;}
		else if(gameType==(int)CHASE_GAME_TYPES.COP) {dontShowPoliceChaseAlert = 1;}
		Resume ();
	}
}
