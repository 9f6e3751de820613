/*
 * Drives the player's vehicle and its cockpit HUD across the game types in CHASE_GAME_TYPES.
 * OnAwake reads per-car speed, handling and brake stats from PlayerPrefs and registers this object
 * as GamePlay.player. OnStart then sets up labels, sounds and textures for the current game type.
 * Each OnUpdate refreshes the HUD and manages engine and siren audio; while racing it runs
 * manageSpeed and then manageSteering, which ends in manageLimits. OnTriggerEnter reacts to
 * opponents, walls and pickups, and passes its effects to OnUpdate and manageSpeed through
 * sideHitFlag, opponentHitFlag, verFlag, isKnockedOut and the shared GamePlay.agent state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : Vehicle
{
	/// <summary>
	/// Suffix of the PlayerPrefs keys that hold this car's stats, e.g. "SpeedPercent3". Cars
	/// numbered 7 and 8 are also exempt from the rear-smash knockout in PLANE and OUTRUN modes.
	/// </summary>
	public int number;

	/// <summary>
	/// Indexed by the 1-based "PlayerTexture" preference minus one. COP mode uses the final entry.
	/// changeTexture cycles the preference only up to Length - 1, so it never selects that final
	/// entry.
	/// </summary>
	public Texture[] textures;
	public Texture[] handleTextures;
	public Texture[] glovesTextures;

	public Transform body;
	public Transform innerCar;

	public Material handleBorderMat;
	public Material glovesMat;
	public Material tyresMat;
	public TextMesh shootingScoreLabel;
	public TextMesh positionLabel;
	public TextMesh superscriptLabel;
	public TextMesh lapLabel;

	/// <summary>
	/// The bars are resized by scaling localScale.x against the widths captured in OnAwake.
	/// </summary>
	public Transform healthBar;
	public Transform fuelBar;
	public Transform speedPointer;

	public Transform coinEffectPrefab;
	public Transform fuelEffectPrefab;
	public Transform nitroEffectPrefab;
	public Transform dashEffectPrefab;

	public ParticleSystem leavesRight;
	public ParticleSystem leavesLeft;
	public ParticleSystem dustRight;
	public ParticleSystem dustLeft;
	public Transform nitroEffect;
	public ParticleSystem speedLineEffect;

	AudioSource carSound;
	public AudioClip carEffect;
	/// <summary>
	/// sirenSound is created only in COP mode and stays null in every other mode, so each use in
	/// OnUpdate checks it first.
	/// </summary>
	AudioSource sirenSound;
	public AudioClip sirenEffect;

	/// <summary>
	/// Helper object whose rotation iTween animates to pitch the view on acceleration, braking and
	/// impacts; verFlag records which of those tweens was started last.
	/// </summary>
	GameObject tempObject;

	/// <summary>
	/// Records the last iTween steering direction as 1, -1 or 0; only the steerStyle 2 branches
	/// change it.
	/// </summary>
	int horFlag;
	/// <summary>
	/// Pitch-tween state. At 0 or -1, accelerating starts the nose-up tween and sets 1. Once speed
	/// passes 30% of maxSpeed, 1 becomes 2. -1 marks the braking tween. 100 is set for an instant
	/// during impacts and is reset to 0 straight away.
	/// </summary>
	int verFlag;

	float prevX;
	/// <summary>
	/// Static, so every Player shares it. 0 allows steering. A wall contact sets 1 on the right
	/// side and -1 on the left. OnUpdate turns 2 or -2 into 3 after restoring the body material and
	/// recentring x. Any non-zero value blocks steering and zeroes the vertical input in
	/// manageSpeed.
	/// </summary>
	public static int sideHitFlag;
	/// <summary>
	/// Set to 1 when an opponent contact drops the player's health to zero. While it equals 2,
	/// OnUpdate restores the original body material every frame.
	/// </summary>
	public static int opponentHitFlag;

	/// <summary>
	/// Latch that makes the "FUEL LOW!" popup and its sound fire only once. OnAwake clears it and
	/// manageSpeed sets it.
	/// </summary>
	[HideInInspector]
	public int fuelLowFlag;

	float rotY;
	public Transform crashEffect;

	public Transform blades;
	public Material blackMaterial;
	/// <summary>
	/// Body material captured in OnStart after the mode texture is applied. It is used to undo the
	/// blackMaterial swap after crashes.
	/// </summary>
	Material actualMaterials;

	/// <summary>
	/// Original bar widths. They are read only when healthBar is assigned, and fuelBar is read in
	/// the same step, so both bars must be set together.
	/// </summary>
	float orgHealthScaleX;
	float orgFuelScaleX;

	public Transform siren;
	public Transform bladeParticleEffect;
	public Transform target3dLabel;

	/// <summary>
	/// Real-time stamp of the last timer-label refresh. It limits text updates to one every 0.1 s.
	/// </summary>
	double lastInterval;
    string _time;
    string mm;
    string ss;
    string mss;
    int minutes, seconds, milliSeconds;
    float _timeNow;
    float _updateInterval;

	public Material handleMaterial;
	public Texture[] handleDetailsTextures;

	/// <summary>
	/// Denominator of the destroyed counter in lapLabel: MapManager smashCount in PLANE mode,
	/// policeModeTotalOpponents otherwise.
	/// </summary>
	int totalOpponents;

	/// <summary>
	/// Equals 1 while a BlinkColor coroutine is looping. Checking for 0 before starting prevents a
	/// second coroutine, and setting it back to 0 ends the loop.
	/// </summary>
	int colorFlag;

	static bool isPlayerGotHit = false; //used to restrict player from hitting an opponent forever

	public override void OnAwake()
	{
		if (maxSpeed == 0)
		{
			maxSpeed = 2f;
		}
		
		// The texture preference is 1-based. An unset value of 0 is raised to 1 so that the "minus
		// one" index used in OnStart is not negative.
		if (PlayerPrefs.GetInt("PlayerTexture") == 0) {
			PlayerPrefs.SetInt("PlayerTexture", 1);
		}

		// Worked example with the default 35 percent: maxSpeed = 35 / 17.5 = 2, acceleration = 2 ×
		// 0.0013 = 0.0026 added per frame, handlingMultiplier = 35 / 20 = 1.75, and
		// brakeMultiplier = 20 / 13.33 ≈ 1.5.
		float speedPercent = PlayerPrefs.GetInt("SpeedPercent" + number, 35); //35
		maxSpeed = speedPercent/17.5f;

		GamePlay.agent.handlingMultiplier = PlayerPrefs.GetInt("HandlingPercent" + number, 35) / 20.0f; //35
		GamePlay.agent.brakeMultiplier = PlayerPrefs.GetInt("BrakePercent" + number, 20) / 13.33f; //20
		 
		tempObject = new GameObject();
		tempObject.transform.position = new Vector3(0,0,-100);

		acceleration = maxSpeed * 0.0013f;

		GamePlay.player = this;
		// Places the lap arch 45 units beyond the player's starting z, keeping the arch's own x
		// and y.
		GamePlay.agent.lapArch.position = new Vector3(GamePlay.agent.lapArch.position.x, GamePlay.agent.lapArch.position.y, transform.position.z + 45 );

		horFlag = 0;
		opponentHitFlag = 0;

		leavesRight.gameObject.SetActive( false );
		leavesLeft.gameObject.SetActive( false );
		nitroEffect.gameObject.SetActive(false);

		fuelLowFlag = 0;

		if (healthBar != null)
		{
			orgHealthScaleX = healthBar.localScale.x;
			orgFuelScaleX = fuelBar.localScale.x;
		}

		// Siren visibility is based on the stored "GameType" preference, while OnStart and later
		// code read GamePlay.agent.gameType.
		if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.COP) {
			siren.gameObject.SetActive(true);
		} else {
			siren.gameObject.SetActive(false);
		}
	}

	public static IEnumerator AllowHit(float dur) {
		
		// Opens a hit-immunity window: while isPlayerGotHit is true, OnTriggerEnter ignores
		// further rear contacts. OnTriggerEnter starts this coroutine with a 0.5 s duration.
		// Because the flag is static, the window applies to every Player.
		isPlayerGotHit = true;
		yield return new WaitForSeconds(dur);
		isPlayerGotHit = false;
		
	}
	
	public override void OnStart()
	{
		// The flag is static and outlives individual instances, so it is cleared when play starts.
		isPlayerGotHit = false;
		shootingScoreLabel.transform.parent.gameObject.SetActive(false);


		// HUD setup by game type. CRIMINAL keeps the rank and lap display. COP and PLANE turn
		// positionLabel into a left-anchored countdown, with the destroyed counter in lapLabel.
		// OUTRUN hides that panel and shows the shooting score instead.
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL) //Race Mode
		{
			positionLabel.color = Color.white;
			this.handleMaterial.mainTexture = handleDetailsTextures[0];
			positionLabel.transform.position = new Vector3(0.004f, positionLabel.transform.position.y, positionLabel.transform.position.z);

			if (target3dLabel != null) {
				target3dLabel.gameObject.SetActive(false);
			}
		}
		else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) //Police Mode||Smash & Dash Mode
		{
			this.handleMaterial.mainTexture = handleDetailsTextures[1];
			
			positionLabel.color = Color.white;
			superscriptLabel.text = string.Empty;
			positionLabel.fontSize = 20;
			lapLabel.text = string.Empty;
			positionLabel.anchor = TextAnchor.MiddleLeft;
			
			positionLabel.transform.position = new Vector3(-0.026f, positionLabel.transform.position.y + 0.005f, positionLabel.transform.position.z);

			if (target3dLabel != null) {
				target3dLabel.gameObject.SetActive(true);
			}
		}
		else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) //shootingMode
		{
			this.handleMaterial.mainTexture = handleDetailsTextures[1];
			positionLabel.color = Color.white;
			superscriptLabel.text = string.Empty;
			lapLabel.text = string.Empty;
			positionLabel.text = string.Empty;
			
			positionLabel.transform.parent.gameObject.SetActive(false);
			shootingScoreLabel.transform.parent.gameObject.SetActive(true);
			
			if (target3dLabel != null)
			{
				target3dLabel.gameObject.SetActive(true);
			}
		}
		
		// The engine loop is left stopped here. OnUpdate starts it on the first unpaused frame
		// where raceStatus is not 2.
		carSound = gameObject.AddComponent<AudioSource>();
		carSound.loop = true;
		carSound.playOnAwake = true;
		carSound.clip = carEffect;
		carSound.volume = 1f;
		carSound.pitch = 1f;
		if (!this.carSound.isPlaying)
			this.carSound.Play();
		this.carSound.Stop();

		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP)
		{
			// The siren starts at once. OnUpdate later pauses or disables it along with the
			// engine.
			sirenSound = gameObject.AddComponent<AudioSource>();
			sirenSound.loop = true;
			sirenSound.playOnAwake = true;
			sirenSound.clip = sirenEffect;
			sirenSound.volume = 0.5f;
			if (!sirenSound.isPlaying)
				sirenSound.Play();
		}

		// Rotor blades are kept only in PLANE mode; the null check allows prefabs that have no
		// blades.
		if (GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.PLANE && blades != null)
		{
			Destroy(blades.gameObject);
		}
		
		if (GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.COP)
		{
			// Non-COP modes use the chosen texture, so preference 1 maps to index 0. COP always
			// uses the last entry.
			body.GetComponent<Renderer>().material.mainTexture = textures[PlayerPrefs.GetInt("PlayerTexture")-1];
			handleBorderMat.mainTexture = handleTextures[PlayerPrefs.GetInt("PlayerTexture")-1];
			glovesMat.mainTexture = textures[PlayerPrefs.GetInt("PlayerTexture")-1];
			tyresMat.mainTexture = textures[PlayerPrefs.GetInt("PlayerTexture") - 1];
		}else {
			body.GetComponent<Renderer>().material.mainTexture = textures[textures.Length - 1];
			handleBorderMat.mainTexture = handleTextures[textures.Length - 1];
			glovesMat.mainTexture = textures[textures.Length - 1];
			tyresMat.mainTexture = textures[textures.Length - 1];
		}

		// Reading .material gives this renderer its own material instance, so the cached reference
		// holds the textured material used to recover from crashes.
		actualMaterials = body.GetComponent<Renderer>().material;

		dustRight.gameObject.SetActive(false);
		dustLeft.gameObject.SetActive( false );

		name = PlayerPrefs.GetString("PlayerName");

		// The needle angle follows the texture choice: preference 1 gives -90°, and 2 gives -150°.
		speedPointer.eulerAngles = new Vector3(speedPointer.eulerAngles.x, speedPointer.eulerAngles.y, - 30 - 60 * PlayerPrefs.GetInt("PlayerTexture"));

		totalOpponents = GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE ? MapManager.agent.smashCount : MapManager.agent.policeModeTotalOpponents;
	}
	
	void updatePositionLabel()
	{
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL) //Race Mode
		{
			// Runs from the start of every OnUpdate, before the pause check, so the HUD is
			// refreshed on paused frames too.
			positionLabel.text = string.Empty + GamePlay.player.rank;
			
			string suffix = "th"; //defaultSuffix

			// Suffix rules: 1, 21 and 31 take "st"; 2, 22 and 32 take "nd"; 3, 23 and 33 take
			// "rd"; every other rank, including 11 to 13, keeps "th".
			if (GamePlay.player.rank == 1 || GamePlay.player.rank == 21 || GamePlay.player.rank == 31) {
				suffix = "st";
			}
			if (GamePlay.player.rank == 2 || GamePlay.player.rank == 22 || GamePlay.player.rank == 32) {
				suffix = "nd";
			}
			if (GamePlay.player.rank == 3 || GamePlay.player.rank == 23 || GamePlay.player.rank == 33) {
				suffix = "rd";
			}

			superscriptLabel.text = string.Empty + suffix;
			lapLabel.text = GamePlay.player.lap + "/" + GamePlay.agent.totalLaps; 
			
			// Fuel is truncated before scaling, so 57.8 becomes 57 and gives 0.57 of the original
			// width. Pickups can raise fuel to 105, which makes the bar wider than its original
			// width. Health counts out of 3, so 2 shows two thirds.
			fuelBar.localScale = new Vector3(orgFuelScaleX * ((int)GamePlay.agent.fuel / 100f), fuelBar.localScale.y, fuelBar.localScale.z);
			healthBar.localScale = new Vector3(orgHealthScaleX * (GamePlay.agent.health / 3f), healthBar.localScale.y, healthBar.localScale.z);
		}
		else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) //Police Mode||Smash N' Dash Mode
		{
			lapLabel.text = GamePlay.agent.totalDestroyed + "/" + totalOpponents;

			// Countdown example: gameTime 75.46 gives minutes 1 and seconds 15, and (int)7546 %
			// 100 = 46, divided by 10 gives 4. A "0" is then appended, so the label reads
			// "01.15.40". The last digit is therefore always 0.
			minutes = (int)GamePlay.agent.gameTime / 60;
			seconds = (int)GamePlay.agent.gameTime % 60;
			milliSeconds = (int)(GamePlay.agent.gameTime * 100) % 100;
			milliSeconds = milliSeconds / 10;
			
			mm = string.Empty + minutes; ss = string.Empty + seconds; mss = milliSeconds + "0";
			if (minutes < 10)
			{
				mm = "0" + minutes;
			}
			if (seconds < 10)
			{
				ss = "0" + seconds;
			}

			_time = string.Empty + mm + "." + ss + "." + mss;
			
			// realtimeSinceStartup is not affected by Time.timeScale, so the 0.1 s throttle keeps
			// working even when game time is scaled.
			_timeNow = Time.realtimeSinceStartup;
			_updateInterval = 0.1f;
			if (_timeNow > lastInterval + _updateInterval) { 
				lastInterval = _timeNow;
				if (positionLabel.text != string.Empty + _time)	{
					positionLabel.text = string.Empty + _time;
				} 
			} 


			// Once minutes is above 0 and seconds is at least 10, the label returns to white and
			// colorFlag is cleared, which ends BlinkColor's loop. Below ten seconds with zero
			// minutes, one blink coroutine starts. Times such as 0:15 or 1:05 change neither.
			if (minutes > 0 && seconds >= 10 && positionLabel.color != Color.white)
			{
				positionLabel.color = Color.white; 

                if (colorFlag != 0)
                {
					colorFlag = 0;
                }

			}
            else if (minutes <= 0 && seconds < 10 && positionLabel.color != Color.yellow && colorFlag == 0)
            {
				colorFlag = 1;
				StartCoroutine(BlinkColor());
            }
			
			// In COP and PLANE the fuel bar shows the remaining gameTime relative to
			// actualGametime instead of fuel.
			fuelBar.localScale = new Vector3(orgFuelScaleX  *  ((int)GamePlay.agent.gameTime / GamePlay.agent.actualGametime), fuelBar.localScale.y, fuelBar.localScale.z);
		}
		else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
		{
			shootingScoreLabel.text = "" + GamePlay.agent.shootingScore;
		}
		
		// The health bar is refreshed in every game type, out of 3 points.
		healthBar.localScale = new Vector3(orgHealthScaleX * (GamePlay.agent.health / 3f), healthBar.localScale.y, healthBar.localScale.z);
	}

	IEnumerator BlinkColor() {

		// Waits one frame, then switches between yellow (even count) and white every 0.5 s.
		// colorFlag is checked only after each wait, so the loop runs at least once, and the label
		// ends white.
		int count = 0;
		
		yield return null;

		do
		{
			positionLabel.color = (count % 2 == 0 ? Color.yellow : Color.white);
			
			count++;
			
			yield return new WaitForSeconds(0.5f);
				
		}
		while(colorFlag == 1);
		
		positionLabel.color = Color.white;
	}
		
		
		public override void OnUpdate()
	{
		updatePositionLabel();
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE)
		{
			// Blade particles show only while there is steering input and raceStatus is 1.
			if (GamePlay.agent.inputHorizontal != 0 && GamePlay.agent.raceStatus == 1) //playing
			{
				bladeParticleEffect.gameObject.SetActive(true);
			}
			else
			{
				bladeParticleEffect.gameObject.SetActive(false);
			}
		}
	
		// When unpaused and raceStatus is not 2, the engine and siren play. When paused, they
		// pause and the method returns, so no movement, pitch or effects run on paused frames.
		if (GamePlay.agent.isPaused == 0 && !carSound.isPlaying && GamePlay.agent.raceStatus != 2)
		{
			carSound.Play();	
		}
		if (GamePlay.agent.isPaused == 1 && carSound.isPlaying)
		{
			carSound.Pause();
		}
		if (GamePlay.agent.isPaused == 0 && sirenSound != null	&& !sirenSound.isPlaying && GamePlay.agent.raceStatus != 2)
		{
			sirenSound.Play();	
		}
		if (GamePlay.agent.isPaused == 1)
		{
			if (sirenSound != null	&& sirenSound.isPlaying)
				sirenSound.Pause();
			return;
		}

		// With raceStatus 2, the audio components themselves are disabled; they are re-enabled
		// once raceStatus changes.
		if (GamePlay.agent.raceStatus == 2 && carSound.enabled)
		{
			carSound.enabled = false;
		}
		else if (GamePlay.agent.raceStatus != 2 && !carSound.enabled)
		{
			carSound.enabled = true;
		}
		if (GamePlay.agent.raceStatus == 2 && sirenSound != null && sirenSound.enabled)
		{
			sirenSound.enabled = false;
		}
		else if (GamePlay.agent.raceStatus != 2 && sirenSound != null && !sirenSound.enabled)
		{
			sirenSound.enabled = true;
		}

		// Speed is updated before steering, so steering uses this frame's speed. Steering is
		// skipped in every side-hit state.
		if (GamePlay.agent.raceStatus != 0) //playing
		{
			manageSpeed ();

			if (sideHitFlag == 0)
			{
				manageSteering();
			}
		}
		
		// Engine pitch follows forward speed: 0.1 when stopped and 2.1 at speed 2.
		float pitch = 0.1f + speed.z * 1f;
		carSound.pitch = pitch;

		// The engine is muted once RaceCompletedStats starts its animation.
		if (RaceCompletedStats.agent != null && RaceCompletedStats.agent.animationFlag >= 1)
		{
			carSound.volume = 0;
		}
		
		// Side-hit recovery: 2 or -2 restores the material, moves the car to x = 0 and sets 3, so
		// this block runs only once per hit.
		if (sideHitFlag == 2)
		{
			body.GetComponent<Renderer>().material = actualMaterials;
			sideHitFlag = 3;
			
			transform.position = new Vector3(0, transform.position.y, transform.position.z);
		}else if (sideHitFlag == -2)
		{
			body.GetComponent<Renderer>().material = actualMaterials;
			sideHitFlag = 3;
			
			transform.position = new Vector3(0, transform.position.y, transform.position.z);
		}

		if (opponentHitFlag == 2)
		{
			body.GetComponent<Renderer>().material = actualMaterials;
		}
	}

	/// <summary>
	/// Lets other code undo the black crash material by reapplying the instance cached in OnStart.
	/// </summary>
	public void setActualMaterial()
	{
		body.GetComponent<Renderer>().material = actualMaterials;
	}
    
    void manageSteering()
    {
    	prevX = transform.position.x;
		float rotTime = 0.25f;
		// rot and the iTween branches below run only when steerStyle is 2. steerStyle is fixed at 1,
		// so only the Lerp tilt path takes effect.
		float rot = 1 + 7 * (speed.z / maxSpeed);

		int steerStyle = 1;
			
		//separate code for tilt control
		if(steerStyle == 1)
		{
			// Yaw tilt: input 1 at speed 2 gives 10°, which is also the clamp. Tilt control halves
			// it to 5°. The Lerp factor of deltaTime × 10 eases the car toward that angle.
			rotY = 5 * GamePlay.agent.inputHorizontal * speed.z;
			if (GamePlay.agent.control_type == GamePlay.CONTROLS_TYPE.Tilt)
			{
				rotY = rotY / 2; //Added to normalize tilt
			}

			if (rotY > 10) {
				rotY = 10;
			}

			if (rotY < -10) {
				rotY = -10;
			}
			innerCar.rotation = Quaternion.Lerp (innerCar.rotation, 
	                                     Quaternion.Euler (innerCar.eulerAngles.x, rotY, innerCar.eulerAngles.z), 
			                                     Time.deltaTime * 10);
			
		}

		//Slowly moving sideways
		if (GamePlay.agent.inputHorizontal > 0)
		{
			// Lateral motion eases toward a point handlingMultiplier × input units to the side,
			// weighted by speed / maxSpeed. At full speed and 60 fps the factor is 5 / 60 ≈ 0.083,
			// so input 1 with handling 1.75 moves about 0.15 units per frame. A stopped car does
			// not move sideways.
			transform.position = Vector3.Lerp(
				transform.position, new Vector3(transform.position.x + 1 * GamePlay.agent.handlingMultiplier * GamePlay.agent.inputHorizontal, 
				                                transform.position.y, transform.position.z),
			                          	Time.deltaTime * 5 * (speed.z / maxSpeed));
			
			
			if (steerStyle == 2 && horFlag != 1)
			{
				iTween.RotateTo(innerCar.gameObject, iTween.Hash("rotation", new Vector3(0, rot, 0), "time", rotTime, "easetype", iTween.EaseType.easeOutSine));
				horFlag = 1;
			}
		}
		else if (GamePlay.agent.inputHorizontal < 0)
		{
			transform.position = Vector3.Lerp(
				transform.position, new Vector3(transform.position.x + 1 * GamePlay.agent.handlingMultiplier * GamePlay.agent.inputHorizontal, 
				                                transform.position.y, transform.position.z),
			                          	Time.deltaTime * 5 * (speed.z / maxSpeed));
			
			if (steerStyle == 2 && horFlag != -1)
			{
				iTween.RotateTo(innerCar.gameObject, iTween.Hash("rotation", new Vector3(0, - rot, 0), "time", rotTime, "easetype", iTween.EaseType.easeOutSine));
				horFlag = -1;
			}
		}
		else 
		{
			if (steerStyle == 2 && horFlag != 0)
			{
				iTween.RotateTo(innerCar.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", rotTime * 1.5f, "easetype", iTween.EaseType.easeOutBack));
				horFlag = 0;
			}
		}
		
		//Show dust
		if (GamePlay.agent.inputHorizontal > 0.5f || GamePlay.agent.inputHorizontal < -0.5f)
		{
			// Dust shows only for strong steering, when the input's magnitude is above 0.5.
			dustRight.gameObject.SetActive(true);
			dustLeft.gameObject.SetActive(true);
		}
		else
		{
			dustRight.gameObject.SetActive(false);
			dustLeft.gameObject.SetActive(false);
		}

		// manageLimits is called only from here, so the leaf effects update only on frames where
		// steering runs.
		manageLimits ();
    }

	bool isInLimits(Transform tr)
	{
		// True while the transform's x stays within GamePlay.agent minX and maxX, widened by 1
		// unit on each side.
		if (tr.position.x > GamePlay.agent.maxX + 1 || tr.position.x < GamePlay.agent.minX - 1)
		{
			return false;
		}
		return true;
	}

	void manageLimits()
	{
		// Each leaf emitter shows while its own x is beyond that margin.
		if (!isInLimits(leavesRight.transform))
		{
			leavesRight.gameObject.SetActive(true);
		}
		else
		{
			leavesRight.gameObject.SetActive(false);
		}
		if (!isInLimits(leavesLeft.transform))
		{
			leavesLeft.gameObject.SetActive(true);
		}
		else
		{
			leavesLeft.gameObject.SetActive(false);
		}
		
		// Leaf particle speed is 6 × forward speed. At 0.1 or below, both emitters are forced off
		// whatever their position.
		leavesRight.startSpeed = speed.z * 6;
		leavesLeft.startSpeed = speed.z * 6;

		if (speed.z <= .1f)
		{
			leavesRight.gameObject.SetActive (false);
			leavesLeft.gameObject.SetActive (false);
		}
	}
	void manageSpeed ()
	{
		// In any side-hit state, acceleration input is ignored, so the car falls through to the
		// coast or brake branches.
		if (sideHitFlag != 0)
		{
			GamePlay.agent.inputVertical = 0;
		}
		// Accelerating requires fuel above zero and a car that is not knocked out.
		if (GamePlay.agent.inputVertical > 0 && GamePlay.agent.fuel > 0 && isKnockedOut == 0)
		{
			if(GamePlay.agent.nitro > 0)
			{
				// Nitro adds 6 × acceleration per frame up to 1.5 × maxSpeed, with an absolute cap
				// of 5.5. It burns 0.3 nitro on every frame, even after the cap is reached.
				if(speed.z < maxSpeed*1.5f)
			   	{
					speed.z += acceleration * 6;
			    
					if(speed.z > 5.5f)
					{
						speed.z = 5.5f;
					}
			    }
			    
			    GamePlay.agent.nitro -= 0.3f;
				nitroEffect.gameObject.SetActive(true);
			}
			else if(speed.z > maxSpeed)
			{
				// Any speed above maxSpeed left over after nitro drops by 10 × acceleration per
				// frame, which is 0.026 with the default stats.
				speed.z -= acceleration * 10;
				nitroEffect.gameObject.SetActive(false);
			} 
			else if(speed.z <= maxSpeed)
			{
				nitroEffect.gameObject.SetActive(false);

				//for other modes
				if (GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.PLANE && GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.OUTRUN)
				{
					// Acceleration curve for modes other than PLANE and OUTRUN, with maxSpeed 2
					// and acceleration 0.0026: below 0.6 it adds 0.0156 per frame, below 1.2 it
					// adds 0.0026, below 1.8 it adds 0.00195, and after that 0.00078 until the
					// clamp.
					if (speed.z < maxSpeed * 0.3f)
					{
						speed.z += acceleration * 6;
					}
					else if (speed.z < maxSpeed * 0.6f)
					{
						speed.z += acceleration ;
					}
					else if (speed.z < maxSpeed * 0.9f)
					{
						speed.z += acceleration * 0.75f;
					}
					else
					{
						speed.z += acceleration * 0.3f;
					}
				}

				//for Smash n Dash mode
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE)
				{
					//smashAndDash
					if (speed.z < maxSpeed * 0.3f)
					{
						// The PLANE curve climbs quickly up to 30%, then at full acceleration up
						// to 70%, then creeps at 0.05 × acceleration.
						speed.z += acceleration*6;
					}
					else if (speed.z < maxSpeed * 0.7f)
					{
						speed.z += acceleration*1;
					}
					else if (speed.z < maxSpeed)
					{
						speed.z += acceleration*0.05f;
					}
				}
				//for shooting mode
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
				{
					// The OUTRUN curve climbs quickly up to 40%, at half acceleration up to 70%,
					// then at 0.05 × acceleration.
					if (speed.z < maxSpeed * 0.4f)
					{
						speed.z += acceleration*6;
					}
					else if (speed.z < maxSpeed * 0.7f)
					{
						speed.z += acceleration*0.5f;
					}
					else if (speed.z < maxSpeed)
					{
						speed.z += acceleration*0.05f;
					}
				}
				
				
				// Keeps every curve from overshooting maxSpeed.
				if(speed.z > maxSpeed)
				{
					speed.z = maxSpeed;
				}

				//only for race mode
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME)
				{
					// In CRIMINAL and TIME only, fuel burns at 1% of speed per accelerating frame,
					// so speed 2 costs 0.02 per frame.
					GamePlay.agent.fuel -= speed.z * 0.01f;
				}
				if(GamePlay.agent.fuel <= 0)
				{
					GamePlay.agent.fuel = 0;
				}

				//only for race mode
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME)
				{
					// At 30 or less, the popup appears once per latch. Above 30, any visible
					// popUpLabel is hidden, whatever its text.
					if (GamePlay.agent.fuel <= 30)
					{
						if (!GamePlay.agent.popUpLabel.IsActive() && fuelLowFlag == 0)
						{
							GamePlay.agent.popUpLabel.text = "FUEL LOW!";
							GamePlay.agent.popUpLabel.gameObject.SetActive(true);

							fuelLowFlag = 1;
							if (SoundBase.Instance != null)
							{
								SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.fuelLow);
							}
						}
					}
					else if (GamePlay.agent.popUpLabel.IsActive())
					{
						GamePlay.agent.popUpLabel.gameObject.SetActive(false);
					}
				}
				
				if(verFlag == 0 || verFlag == -1)
				{
					iTween.RotateTo(tempObject, iTween.Hash("rotation", new Vector3(-4f, 0, 0), "time", 1f, "easetype", iTween.EaseType.easeOutSine));

					verFlag = 1;
				}
				
				if (verFlag == 1 && speed.z > maxSpeed * 0.3)
				{
					iTween.RotateTo(tempObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 2.5f, "easetype", iTween.EaseType.easeOutElastic));
					verFlag = 2;
				}
			}
		}

		else if (GamePlay.agent.inputVertical < 0)
		{
			// Reverse: speed falls by 10 × acceleration per frame until it reaches -maxSpeed / 4
			// (about -0.5 for maxSpeed 2), and it may pass that limit by one step.
			if(speed.z > -maxSpeed/4)
			{
				speed.z -= acceleration * 10;
			}
		}
		else
		{
			
			// With no input, the car brakes by brakeMultiplier × acceleration (about 0.0039 per
			// frame with the default stats) and stops at 0. This applies in ordinary modes, and in
			// any mode when fuel is empty or the car is knocked out.
			if(((GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.PLANE && GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.OUTRUN) || GamePlay.agent.fuel <= 0 || GamePlay.player.isKnockedOut == 1) && speed.z > 0)
			{
				speed.z -= acceleration * GamePlay.agent.brakeMultiplier;
				
				if(verFlag != -1)
				{
					iTween.RotateTo(tempObject, iTween.Hash("rotation", new Vector3(3f,0,0), "time", 1.5f, "easetype", iTween.EaseType.easeOutSine));
					verFlag = -1;
				}
				
				if(speed.z < 0)
				{
					if(verFlag != 0)
					{
						iTween.RotateTo(tempObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
						verFlag = 0;
					}
					speed.z = 0;
				}
			}
			else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
			{
				// In PLANE and OUTRUN with no input, speed decays only down to half of maxSpeed
				// and holds there, e.g. 1 for maxSpeed 2.
				if (speed.z > maxSpeed * 0.5f)
				{
					speed.z -= acceleration * GamePlay.agent.brakeMultiplier;
					if (speed.z < maxSpeed * 0.5f)
					{
						speed.z = maxSpeed * 0.5f;
					}
				}
			}
		}
		// Speed lines show above 0.9 while raceStatus is not 0, with particle speed 5 × forward
		// speed.
		if (speed.z > 0.9 && GamePlay.agent.raceStatus != 0) 
		{
			speedLineEffect.gameObject.SetActive(true);
			if (!speedLineEffect.isPlaying)
			{
				speedLineEffect.Play();
			}
			speedLineEffect.startSpeed = speed.z * 5;
		}
		else
		{
			speedLineEffect.gameObject.SetActive(false);
		}

		//fuelout
		if(speed.z <= 0 && GamePlay.agent.fuel <= 0)
		{
			// A stopped car with empty fuel sets reached to 2 on every such frame.
			reached = 2;
		}
		
		//knocked Out
		if (speed.z <= 0 && isKnockedOut == 1 && reached == 0) //only if reached == 0
		{
			// The knockout outcome is written only while reached is still 0: COP gives -4; PLANE
			// and OUTRUN give -4 when gameTime has run out and -5 otherwise; other modes give 3.
			if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP)
			{
				reached = -4; 
			}
			else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) //Smash n Dash Mode
			{
				if (GamePlay.agent.gameTime <= 0) //time limit reached
				{
					reached = -4;
				}
				else //knocked out
				{
					reached = -5;
				}
			}
			else
			{
				reached = 3;
			}
		}

		// When a knockout is pending, the player is eliminated if its rank equals totalOpponents +
		// 1, e.g. rank 6 with 5 opponents. The opponent count then drops and the pending flag is
		// cleared.
		if (GamePlay.agent.knockOutFlag == 1 && rank == GamePlay.agent.totalOpponents + 1)
		{
			isKnockedOut = 1;
			GamePlay.agent.totalOpponents--;
			GamePlay.agent.knockOutFlag = 0; 
			GamePlay.agent.popUpKOLabel();
		}
	}

	void finishSideHit()
	{
	}
	
	IEnumerator pauseGame()
	{
		yield return new WaitForSeconds(0.18f);
		// Calls the pause 0.18 s after the coroutine starts.
		ButtonResponderPause.agent.pauseGame();
	}
	public void changeTexture()
	{
		if (GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.COP)
		{
			// Cycles the preference through 1 to textures.Length - 1. With 4 textures the sequence
			// is 1, 2, 3, 1.
			PlayerPrefs.SetInt("PlayerTexture", PlayerPrefs.GetInt("PlayerTexture") + 1);
			if (PlayerPrefs.GetInt("PlayerTexture") > textures.Length-1)
			{
				PlayerPrefs.SetInt("PlayerTexture", 1);
			}

			if (PlayerPrefs.GetInt("PlayerTexture") > textures.Length - 1) 
			{
				PlayerPrefs.SetInt("PlayerTexture", 1);
			}
	
			body.GetComponent<Renderer>().material.mainTexture = textures[PlayerPrefs.GetInt("PlayerTexture") - 1];
			handleBorderMat.mainTexture = handleTextures[PlayerPrefs.GetInt("PlayerTexture") - 1];
			glovesMat.mainTexture = textures[PlayerPrefs.GetInt("PlayerTexture") - 1];
			tyresMat.mainTexture = textures[PlayerPrefs.GetInt("PlayerTexture") - 1];

			speedPointer.eulerAngles = new Vector3(speedPointer.eulerAngles.x, speedPointer.eulerAngles.y, - 30 - 60 * PlayerPrefs.GetInt("PlayerTexture"));
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		Opponent opp = other.transform.GetComponent<Opponent>();
		if(opp != null)
		{
			// Clearing triggerFlag lets the next COP contact with the same opponent deal damage
			// again.
			opp.triggerFlag = 0;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Collisions are ignored once raceStatus is 2 or winFlag is 1.
		if(GamePlay.agent.raceStatus == 2 || GamePlay.agent.winFlag == 1) //not playing
		{
			return;
		}
		
		Opponent opp = other.transform.GetComponent<Opponent>();

		if(opp != null)
		{
			// Contacts are split by z: a player at lower z than the opponent takes the
			// rear-contact path, otherwise the front path.
			if (transform.position.z < opp.transform.position.z) //hit on back
			{
				// Rear contacts count only once per 0.5 s AllowHit window.
				if(!isPlayerGotHit)
				{
					GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactHeavy);
					isPlayerGotHit = true;
					
					print("oppHit: " + other.gameObject.name);
					StartCoroutine(AllowHit(0.5f));
					if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME)
					{
						// In CRIMINAL and TIME, a rear contact costs one health point (the bar is
						// out of 3). At zero, the body turns black and opponentHitFlag is set.
						GamePlay.agent.health--;
						if(GamePlay.agent.health <= 0)
						{
							body.GetComponent<Renderer>().material = blackMaterial;
							
							opponentHitFlag = 1;
						}
					}
					if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME)
					{
						// The player drops to 60% of the opponent's speed. A dash effect is
						// parented to the player at its front edge, half a collider length ahead.
						speed.z = opp.speed.z * 0.6f; 
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x, 1, transform.position.z + GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
					}
					

					// Jolts tempObject to 5° and eases it back to level over 2 s.
					tempObject.transform.eulerAngles = new Vector3(5,0,0);
					verFlag = 100;

					if(verFlag != 0)
					{	
						iTween.RotateTo(tempObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 2f, "easetype", iTween.EaseType.easeOutElastic));
						verFlag = 0;
					}
					//playSound
					if (SoundBase.Instance != null && Random.Range(0,2) == 0)
					{
						// Random.Range(0, 2) with ints returns 0 or 1, so the horn plays on about
						// half of these hits.
						SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.horn);
					}
				}
			}
			else //hit on front
			{
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME)
				{
					// On a front contact, the opponent slows to 60% of the player's speed.
					opp.speed.z = speed.z * 0.6f;
					Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x, 0.5f, transform.position.z - GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
					box1.parent = 	transform;
				}

				opp.transform.position += new Vector3(Random.Range(0, 2) == 0 ? 1 : -1, 0, 0); //in case of a PileUp when opponents have same X

				tempObject.transform.eulerAngles = new Vector3(-5,0,0);
				verFlag = 100;

				if(verFlag != 0)
				{	
					iTween.RotateTo(tempObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 2f, "easetype", iTween.EaseType.easeOutElastic));
					verFlag = 0;
				}
				GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactHeavy);
			}

			if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP)
			{
				GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactHeavy);
				// In COP, opponents other than type 1 lose 17 health once per trigger contact. For
				// example, an opponent at 50 is at -1 after three contacts; that is clamped to 0
				// and the car is wrecked.
				if(opp.type != 1 && opp.triggerFlag == 0)
				{
					opp.health -= 17;
					opp.triggerFlag = 1;
				}
				
				// Touching a type 1 opponent drops the player's health to 0, blackens the body and
				// respawns that opponent.
				if(opp.type == 1)
				{
					GamePlay.agent.health = 0;
					if(GamePlay.agent.health <= 0)
					{
						opp.respawn();
						body.GetComponent<Renderer>().material = blackMaterial;
						
						opponentHitFlag = 1;
					}
				}
				
				if(opp.health <= 0)
				{
					opp.health = 0;
					opp.damageCar();
					// A wrecked opponent rolls away from the player: to the right when the player
					// is on its left.
					if(transform.position.x < opp.transform.position.x)
					{
						RollOn roll = other.transform.GetComponent<RollOn>();
						roll.rollRight();
					}
					else
					{
						RollOn roll = other.transform.GetComponent<RollOn>();
						roll.rollLeft();
					}
					StartCoroutine(GamePlay.agent.focusDamagedOpponent());
				}
				else if(!isVertical(transform, opp.transform))
				{
					// On a side contact, the opponent is pushed 3 units further out on the side
					// away from the player, with speed.x 0.3.
					if(transform.position.x < opp.transform.position.x)
					{
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x + transform.GetComponent<Collider>().bounds.size.x/2, 1, transform.position.z ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
						
						opp.targetX = opp.transform.position.x + 3;
						opp.speed.x = 0.3f;
					}
					else
					{
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x - transform.GetComponent<Collider>().bounds.size.x/2, 1, transform.position.z ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
						
						opp.targetX = opp.transform.position.x - 3;
						opp.speed.x = -0.3f;
					}
				}
				else
				{
					// On head-on or rear contacts, the car at lower z takes 85% of the other car's
					// speed.
					if(transform.position.z < opp.transform.position.z)
					{
						speed.z = opp.speed.z * 0.85f;
                        Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x , 0.5f , transform.position.z + transform.GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
					}
					else 
					{
						opp.speed.z = speed.z * 0.85f;
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x , 0.5f , transform.position.z - transform.GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
					}
				}
			}

			if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
			{
				// In PLANE and OUTRUN, side contacts push the opponent 2 units away. A rear
				// contact into an opponent that still has health knocks the player out, unless
				// number is 7 or 8. Otherwise the opponent drops to half the player's speed.
				if(!isVertical(transform, opp.transform))
				{
					int flag = 0;

					if(transform.position.x < opp.transform.position.x)
					{
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x + transform.GetComponent<Collider>().bounds.size.x/2, 1, transform.position.z ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
						if (flag == 0)
						{
							opp.targetX = opp.transform.position.x + 2;
							opp.speed.x = 0.25f;
						}
					}
					else
					{
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x - transform.GetComponent<Collider>().bounds.size.x/2, 1, transform.position.z ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
						if (flag == 0)
						{
							opp.targetX = opp.transform.position.x -2;
							opp.speed.x = -0.25f;
						}
					}
					GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.Success);
				}
				else
				{
					if(transform.position.z < opp.transform.position.z && opp.health != 0 && number != 7 && number != 8)
					{
						speed.z = opp.speed.z;
						body.GetComponent<Renderer>().material = blackMaterial;
						GamePlay.agent.shakeCamera();
						isKnockedOut = 1;
						StartCoroutine(GamePlay.agent.showSmashedPopUp());
						
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x , 0.5f , transform.position.z + transform.GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
					}
					else
					{
						opp.speed.z = speed.z * 0.5f;
						Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x , 0.5f , transform.position.z - transform.GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
				   		box1.parent = 	transform;
					}
				}
			}

			if (SoundBase.Instance != null)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.playerHitsOpponent);
			}
		}
		
		
		//playerHit on Iron Rods and Walls
		if (other.tag == "RoadObject" || other.tag == "Border")
		{
			// The wall side is chosen by the sign of x. The sideHitFlag checks stop a repeat hit
			// on the same side from halving speed again until the flag changes.
			if(transform.position.x > 0 && sideHitFlag != 1)
			{
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) 
				{
					speed.z = speed.z * 0.5f;
					
					Transform crashSpark = Instantiate(crashEffect, new Vector3(transform.position.x, 1, transform.position.z + GetComponent<Collider>().bounds.size.z/3 ), Quaternion.identity) as Transform;			
					body.GetComponent<Renderer>().material = blackMaterial;
					
					sideHitFlag = 1;
					Debug.Log("RightSide");
				}
			}
			
			if( transform.position.x < 0 && sideHitFlag != -1)
			{
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) 
				{
					speed.z = speed.z * 0.5f;
					
					Transform crashSpark = Instantiate(crashEffect, new Vector3(transform.position.x, 1, transform.position.z + GetComponent<Collider>().bounds.size.z/3 ), Quaternion.identity) as Transform;			
					body.GetComponent<Renderer>().material = blackMaterial;
					sideHitFlag = -1;
					Debug.Log("LeftSide");
				}
			}

			if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
			{
				// In PLANE and OUTRUN, any wall or road object contact stops the car and knocks it
				// out.
				speed.z = 0;
				body.GetComponent<Renderer>().material = blackMaterial;
				GamePlay.agent.shakeCamera ();
				isKnockedOut = 1;
				StartCoroutine(GamePlay.agent.showSmashedPopUp());
				
				Transform box1 = Instantiate(dashEffectPrefab, new Vector3(transform.position.x , 0.5f , transform.position.z + transform.GetComponent<Collider>().bounds.size.z/2 ), Quaternion.identity) as Transform;
		   		box1.parent = 	transform;
			}

			if (SoundBase.Instance != null)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.playerHitsObtacles);
			}
		}
		
		//coins collection
		if (other.tag == "Coin")
		{	
			// Coins are destroyed, while fuel cans are only deactivated.
			Transform box = Instantiate(coinEffectPrefab, other.transform.position, Quaternion.identity) as Transform;
			box.parent = transform;

			Destroy(other.gameObject);
			GamePlay.agent.coinsCollected++;
			GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactLight);

			if (SoundBase.Instance != null)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.coinCollected);
			}
		}
		
		//fuelCan collection
		if (other.tag == "Fuel")
		{
			Transform box = Instantiate(fuelEffectPrefab, other.transform.position, Quaternion.identity) as Transform;
			box.parent = transform;
				
			other.gameObject.SetActive(false);
			// Each can adds 10, capped at 105, so 98 becomes 105.
			GamePlay.agent.fuel += 10;
			GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
			if(GamePlay.agent.fuel > 105)
			{
				GamePlay.agent.fuel = 105;
			}

			if (SoundBase.Instance != null)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.fuelNitroCollected);
			}
		}
		
		//nitro collection
		if (other.tag == "Nitro")
		{
			Transform box = Instantiate(nitroEffectPrefab, other.transform.position, Quaternion.identity) as Transform;
			box.parent = transform;
				
			Destroy(other.gameObject);
			// Nitro pickups raise nitroCount, not the nitro amount that manageSpeed burns.
			GamePlay.agent.nitroCount++;
			GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
			if (SoundBase.Instance != null)
			{
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.fuelNitroCollected);
			}
		}
		
		//checkpoints

		if (other.tag == "Checkpoint")
		{
			GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
			// The collider is disabled so the checkpoint fires only once, and its first child's
			// material turns green.
			other.transform.GetComponent<BoxCollider>().enabled = false;
			Renderer renderer = other.transform.GetChild(0).GetComponent<Renderer>();
			renderer.material.color = Color.green;

			GamePlay.agent.knockOutLastOne();
		}
	}
	
	/// <summary>
	/// Decides whether a contact is front/back or side. It is true when the z gap between centres
	/// is more than 80% of the combined half-lengths. For example, lengths 4 and 4 give a threshold
	/// of 3.2.
	/// </summary>
	bool isVertical(Transform plr, Transform opp)
	{
		float plrOrWidth = plr.GetComponent<Collider>().bounds.size.x;
		float plrOrLength = plr.GetComponent<Collider>().bounds.size.z;

		float oppOrWidth = opp.GetComponent<Collider>().bounds.size.x;
		float oppOrLength = opp.GetComponent<Collider>().bounds.size.z;

		float zGap = plr.position.z - opp.position.z;
		if(zGap < 0)
		{
			zGap = -zGap;
		}

		float halfLengthSum =  plrOrLength/2 + oppOrLength/2;

		if(zGap > halfLengthSum * 0.8f)
		{
			return true;
		}

		return false;
	}
}
