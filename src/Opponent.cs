/*
 * Runs each rival car on a track laid out relative to the player. Every frame it works out the
 * car's z from its own and the player's lap distance, paces its forward speed against the player,
 * drifts it sideways toward a random lane, and places and scales a floating rank label. Game-type
 * branches add more: health and a pointer marker in COP, recycling passed cars ahead in PLANE and
 * OUTRUN, and a shoot-target state machine in OUTRUN. OnStart must run before OnUpdate, because it
 * captures the original pointer and label scales that OnUpdate reuses.
 */
using UnityEngine;
using System.Collections;

public class Opponent : Vehicle
{


	/// <summary>
	/// Frame counter shared by manageTimer and manageTimer222. Whichever runs resets it past its
	/// threshold, so lane changes are spaced by frame count rather than by seconds.
	/// </summary>
	private int timerDelay;
	private float respectiveDistance;


	public Transform body;
	public Transform center;
	public Transform shadow;
	public Transform positionLabelBg;
	public TextMesh positionLabel;
	private Vector3 plBGOriginalScale;
	public Transform dashEffectPrefab;
	public float targetX;
	public float distanceFromPlayer;
	public float health;
	public Transform pointer;
	public Transform healthBar;
	public int type;//0-stuby | 1-standing
	public Transform crashEffect;
	public Material blackMaterial;
	public Material actualMaterial;


	private int verFlag;//knocked back vertically
	private int rollFlag;//flying sequence
	/// <summary>
	/// 0 means not chasing. manageChasing sets 1 when this car is just ahead of the player, and
	/// stopChasing sets 2 after ten seconds. It goes back to 0 once the car drops more than 10
	/// units behind the player.
	/// </summary>
	private int chaseFlag;

	//Game Type - HighwayPatrol
	private Vector3 pointerScale;
	private Transform smokeEffect;
	//Game Type - Knock Out
	private RollOn rollOn;
	[HideInInspector] public float actualHealth;
	[HideInInspector] public float triggerFlag;
	//Game Type - Shooting
	private int shootableFlag;//0: initial, 1: shooting, 2: destroyed, can not shoot anymore
	/// <summary>
	/// Static, so it is shared by every opponent. checkPointer resets it to 500 on each call, which
	/// means only cars less than 500 units ahead can receive the pointer.
	/// </summary>
	private static float nearestDistance;//target selection

	/// <summary>
	/// In COP mode, type-0 cars keep their inspector health. Every other case is forced to 100.
	/// actualHealth keeps this starting value as the denominator for the health bar fill.
	/// </summary>
	public override void OnStart ()
	{
		if(GamePlay.agent.gameType!=(int)CHASE_GAME_TYPES.COP||type==1)
		health=100;
		
		actualHealth=health;
		pointerScale=pointer.localScale;
		if(GamePlay.agent.gameType!=(int)CHASE_GAME_TYPES.COP){
			healthBar.parent.gameObject.SetActive(false);
			pointer.gameObject.SetActive(false);

		}
	
		// rollOn is only set when the component exists. OnUpdate reads it in PLANE and OUTRUN
		// modes, so cars used there need a RollOn.
		if (transform.GetComponent<RollOn> () != null) {
			rollOn = transform.GetComponent<RollOn> ();
		}
		plBGOriginalScale = positionLabel.transform.localScale;
		// The label stays on only in CRIMINAL and OUTRUN. This check reads the mode from
		// PlayerPrefs rather than from GamePlay.agent.
		if (PlayerPrefs.GetInt ("GameType") != (int)CHASE_GAME_TYPES.CRIMINAL && PlayerPrefs.GetInt ("GameType") != (int)CHASE_GAME_TYPES.OUTRUN) {
			positionLabel.gameObject.SetActive (false);
		}

		// Resets the static pointer-search range each time an opponent starts.
		nearestDistance=500f;

	}
	
	// Update is called once per frame
	public override void OnUpdate ()
	{
		//game isPaused
		if (GamePlay.agent.isPaused == 1) {
			return;
		}
		//Basic Section
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			// While RollOn's rollFlag is set, the rest of the update is skipped and position and
			// speed are left to that component.
			if (rollOn.rollFlag) {
				return;
			}
		} 
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			if (rollOn.rollFlag) {
				return;
			}
		}


		// Only ranks 1, 21 and 31 (and their 2 and 3 counterparts) get a special suffix. Every
		// other rank gets "th", including 11 to 13.
		string rankSuffix = "th";
		if (rank == 1 || rank == 21 || rank == 31) {
			rankSuffix = "st";
		}
		if (rank == 2 || rank == 22 || rank == 32) {
			rankSuffix = "nd";
		}
		if (rank == 3 || rank == 23 || rank == 33) {
			rankSuffix = "rd";
		}
		// Produces text such as "22nd. " followed by the car name. OUTRUN shows the name alone.
		positionLabel.text = "" + rank + rankSuffix + ". " + name;
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			positionLabel.text = name;
		}


		//set Positioning label
		float multiple=1f;
		// The background width steps with text length. For example, an 11-character label like
		// "12th. Racer" falls in the <=12 band and gets 1.0; 7 characters or fewer gets 0.6.
		if (positionLabel.text.Length <= 7) {
			multiple=0.6f;
		}else if (positionLabel.text.Length <= 10) {
			multiple=0.85f;
		}else if (positionLabel.text.Length <= 12) {
			multiple=1f;
		}else if (positionLabel.text.Length <= 14) {
			multiple=1.2f;
		}else if (positionLabel.text.Length <= 16) {
			multiple=1.3f;
		}else if (positionLabel.text.Length <= 18) {
			multiple=1.5f;
		}else if (positionLabel.text.Length <= 20) {
			multiple=1.6f;
		}else{
			multiple=1.75f;
		}


		positionLabelBg.localScale = new Vector3 (multiple, positionLabelBg.localScale.y, positionLabelBg.localScale.z);
			


		//depends on distance
		float dis = Vector3.Distance (transform.position, GamePlay.player.transform.position) * 0.1f;
		if (dis < 1) {
			dis = 1f;
		}
		if (dis > 10) {
			dis = 10f;
		}
		float posLableYOffset = dis * 0.65f;
		// Since dis is at least 1, the offset is at least 0.65. This floor only applies when dis
		// is below about 1.54.
		if (posLableYOffset<1f) {
			posLableYOffset=1f;
		}

		//hide label
		if(!(rank<= GamePlay.player.rank-1 && rank>= GamePlay.player.rank-3&& transform.position.z<50f)){
			if (GamePlay.agent.gameType!=(int)CHASE_GAME_TYPES.OUTRUN){dis=0f;}
			if (GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN && (transform.position.z>80f||!center.gameObject.activeSelf)) {
				dis=0f;
			}}

		//place label
		positionLabel.transform.localScale = Vector3.Lerp(positionLabel.transform.localScale, plBGOriginalScale*dis, Time.deltaTime*5f);
		positionLabel.transform.position = new Vector3(positionLabel.transform.position.x, posLableYOffset, positionLabel.transform.position.z);


		// Only cars exactly on the ground (y == 0) are nudged back by 0.05 per frame when they sit
		// beyond the lane limits.
		if (transform.position.y == 0) {
			if (transform.position.x > GamePlay.agent.maxX) {
				transform.position=new Vector3(transform.position.x-0.05f,transform.position.y,transform.position.z+speed.z-GamePlay.player.speed.z);
			}
			if (transform.position.x < GamePlay.agent.minX) {
				transform.position=new Vector3(transform.position.x+0.05f,transform.position.y,transform.position.z+speed.z-GamePlay.player.speed.z);
			}
		}

		//set Current distance
		if (GamePlay.agent.lapArch.position.z < 300) {
			if (GamePlay.agent.lapArch.position.z > 0 && whetherOnBorder()) {
				float btwDis=GamePlay.agent.lapLength-currDistance;
				if(btwDis<300){
					transform.position=new Vector3(transform.position.x,transform.position.y,GamePlay.agent.lapArch.position.z-(GamePlay.agent.lapLength-currDistance));
				}
				if(btwDis>GamePlay.agent.lapLength-300){
					transform.position=new Vector3(transform.position.x,transform.position.y,GamePlay.agent.lapArch.position.z+currDistance);
				}
			}else{
				transform.position=new Vector3(transform.position.x,transform.position.y,currDistance-GamePlay.player.currDistance);
			}
		} else {
			transform.position=new Vector3(transform.position.x,transform.position.y,currDistance-GamePlay.player.currDistance);
		}

		//Timer
		if (GamePlay.agent.raceStatus != 0) {
			//distance between opponent and player
			manageSpeed ();
			if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) {
				manageTimer ();
			}
			//move sideways towards targetX
			if (speed.x > 0f) {
				if (transform.position.x < targetX) {
					transform.position=new Vector3(transform.position.x+speed.x,transform.position.y,transform.position.z);
					if (transform.position.x > targetX) {
						targetX=0f;
						speed.x=0f;
					}
				}
			}
			if (speed.x < 0f) {
				if (transform.position.x > targetX) {
					transform.position=new Vector3(transform.position.x+speed.x,transform.position.y,transform.position.z);
					if (transform.position.x < targetX) {
						targetX=0f;
						speed.x=0f;
					}
				}
			}
		}


		//Basic Section End

		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			manageHPType ();
			manageTimer222 ();
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			manageSCType ();
			manageTimer222 ();
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			manageShootingType ();
			manageTimer222 ();
		}
		manageChasing ();
	}




	/// <summary>
	/// Starts a chase when the car is in the top 8, ranked directly ahead of the player, and no
	/// more than 20 units ahead (being behind also counts). The 10-second coroutine ends the chase.
	/// While chaseFlag is 1, manageSpeed can match the player's speed.
	/// </summary>
	private void manageChasing(){
		float diff=transform.position.z-GamePlay.player.transform.position.z;
		if (rank <= 8 && rank == GamePlay.player.rank - 1 && chaseFlag == 0 && diff<=20f) {
			chaseFlag = 1;
			StartCoroutine(stopChasing());
		}
		if (transform.position.z < GamePlay.player.transform.position.z - 10f) {
			chaseFlag = 0;
		}
	}

	IEnumerator stopChasing(){
		yield return new WaitForSeconds (10f);
		chaseFlag = 2;
	}




	/// <summary>
	/// Casts three 30-unit forward rays from 1 unit up: one from the center and one a
	/// collider-width to each side. If the first ray that hits finds another Opponent, the car
	/// steers toward a lane 3 units to that car's side, on the side it already lies, at 0.1 per
	/// frame. Equal x produces no steering.
	/// </summary>
	private void manageTrafficCollision(){
		RaycastHit hit;
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		Vector3 pos = transform.position;
		Vector3 rayPointCenter = new Vector3 (pos.x, pos.y+1, pos.z);
		Vector3 rayPointAfter = new Vector3 (pos.x + transform.GetComponent<Collider>().bounds.size.x-0.05f, pos.y+1, pos.z);
		Vector3 rayPointBefore = new Vector3 (pos.x - transform.GetComponent<Collider>().bounds.size.x+0.05f, pos.y+1, pos.z);
		float rayDistance = 30f;
		if (Physics.Raycast(rayPointCenter, fwd, out hit, rayDistance) || Physics.Raycast(rayPointAfter, fwd, out hit, rayDistance) || Physics.Raycast(rayPointBefore, fwd, out hit, rayDistance))
		{
			Opponent carAhead = hit.transform.GetComponent<Opponent>();
			if (carAhead != null) {
				if (transform.position.x < carAhead.transform.position.x) {
					targetX = carAhead.transform.position.x - 3f;
					speed.x = -0.1f;
				}
					
				if (transform.position.x > carAhead.transform.position.x) {
					targetX = carAhead.transform.position.x + 3f;
					speed.x = 0.1f;
				}
					


			}
		}
	}


	//On Collision Start
	public void damageCar(){
		// The crash effect is parented to the car so it moves with it, and it is destroyed later
		// by hideVehicle or by recycling. Disabling the BoxCollider stops further hits, and the
		// body turns black.
		smokeEffect=Instantiate(crashEffect,new Vector3(transform.position.x,1,transform.position.z+1),Quaternion.identity) as Transform;
		healthBar.parent.gameObject.SetActive (false);

		smokeEffect.parent=transform;
		body.GetComponent<MeshRenderer> ().material = blackMaterial;
		transform.GetComponent<BoxCollider> ().enabled = false;
		pointer.gameObject.SetActive (false);
		rankDot.color = Color.black;
		rankDot.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

	}
	//On Collision End


	private void rollInAir(){
		// Chains iTween moves: each 0.5 s move calls rollInAir again through oncomplete. rollFlag
		// steps from 1 to 4 with y offsets of +2, +0.5, -0.5 and -2, each also moving +1 in x and
		// +3 in z. The chain stops at 5.
		if (rollFlag == 5) {
			return;
		}
		Vector3 targerRot = Vector3.zero;
		if (rollFlag == 1) {
			targerRot = transform.position+new Vector3 (1f, 2f, 3f);
		}
		if (rollFlag == 2) {
			targerRot = transform.position+new Vector3 (1f, 0.5f, 3f);
		}
		if (rollFlag == 3) {
			targerRot = transform.position+new Vector3 (1f, -0.5f, 3f);
		}
		if (rollFlag == 4) {
			targerRot =transform.position+new Vector3 (1f, -2f, 3f);
		}
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", targerRot, "time",0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "rollInAir", "oncompletetarget", this.gameObject));
		rollFlag ++;
	}




	/// <summary>
	/// Places the car on a random lane in the player's lap, 600 to 1399 distance units ahead (the
	/// integer Random.Range excludes 800). currDistance and distance shift by the same amount.
	/// </summary>
	public void respawn(){
		transform.position=new Vector3 (Random.Range (GamePlay.agent.minX, GamePlay.agent.maxX), transform.position.y, transform.position.z);
		lap=GamePlay.player.lap;
		int ran=600+Random.Range(0,800);
		currDistance = GamePlay.player.currDistance + ran;
		distance = GamePlay.player.distance + ran;
	}

	//Game Type - HighwayPatrol
	private void manageHPType(){
		// The health bar fill is health/actualHealth; for example, 40/100 gives width 0.4. At zero
		// health the car brakes at ten times acceleration per frame, down to 0, and manageSpeed's
		// health check blocks any speed-up.
		if(GamePlay.agent.raceStatus!=0){
		healthBar.localScale = new Vector3 (1f*health/actualHealth, healthBar.localScale.y, healthBar.localScale.z);
		}
		if (health <= 0) {
			if(speed.z>0f){
				speed.z-=acceleration*10f;
				if(speed.z<0f){speed.z=0f;}
			}
		}
		// Standing cars (type 1) respawn once they are 15 units behind, except near a lap
		// boundary, where z is measured from the arch.
		if (type == 1) {
			if (transform.position.z < -15f && !whetherOnBorder()) {
				respawn();
			}
		}
		// The marker scale is the absolute distance from the agent divided by 70, clamped to 1..4.
		// For example, 210 units gives 3x. The marker also spins 3 degrees per frame.
		float rangeDist=transform.position.z-GamePlay.agent.transform.position.z;
		float multiple = rangeDist / 70f;
		if (multiple < 0) {
			multiple = -multiple;
		}
		if (multiple < 1f) {
			multiple = 1f;
		}
		if (multiple > 4f) {
			multiple = 4f;
		}
		pointer.localScale = pointerScale * multiple;
		pointer.Rotate (0f, 3f, 0f);
		if (type != 1) {
			manageTrafficCollision ();
		}
	}

	//Game Type - Stock Car
	private void manageSCType(){
		// Type-0 cars more than 50 units behind are recycled 400 to 1199 units ahead on a random
		// ground-level lane. They get a fresh texture, their original material, an enabled
		// collider and full Enemy strength, and any smoke is removed, which undoes damageCar.
		if (type == 0) {
			if (transform.position.z < -50f && !whetherOnBorder()) {
				transform.position=new Vector3 (Random.Range (GamePlay.agent.minX, GamePlay.agent.maxX), 0f, transform.position.z);
				lap=GamePlay.player.lap;
				int ran=400+Random.Range(0,800);
				currDistance = GamePlay.player.currDistance + ran;
				distance = GamePlay.player.distance + ran;
				center.eulerAngles=Vector3.zero;
				body.GetComponent<MeshRenderer> ().material = actualMaterial;
				transform.GetComponent<OppTextureManager>().setRandomTexture();
				transform.GetComponent<BoxCollider>().enabled=true;
				showVehicle();
				if(smokeEffect!=null){
					Destroy(smokeEffect.gameObject);
				}
			}
		}
	}

	//Game Type - Shooting
	private void manageShootingType(){
		// Same recycling as in PLANE mode, plus a reset of the shoot state to 0.
		if (type == 0) {
			if (transform.position.z < -50f && !whetherOnBorder()) {
				transform.position=new Vector3 (Random.Range (GamePlay.agent.minX, GamePlay.agent.maxX), 0f, transform.position.z);
				lap=GamePlay.player.lap;
				int ran=400+Random.Range(0,800);
				currDistance = GamePlay.player.currDistance + ran;
				distance = GamePlay.player.distance + ran;
				center.eulerAngles=Vector3.zero;
				body.GetComponent<MeshRenderer> ().material = actualMaterial;
				transform.GetComponent<OppTextureManager>().setRandomTexture();
				transform.GetComponent<BoxCollider>().enabled=true;
				showVehicle();
				shootableFlag=0;
				if(smokeEffect!=null){
					Destroy(smokeEffect.gameObject);
				}
			}
		}
		// State 0 becomes 1 when the car is within 100 units ahead and collidable. State 1 becomes
		// 2 once the player passes it with currStrength not equal to 1000; this prints "missed"
		// and zeroes the series count. If currStrength equals 1000, the state returns to 0
		// instead. Each transition to 2, or from 0 to 1, recomputes the pointer.
		if (shootableFlag == 0) {
			if (transform.position.z > GamePlay.player.transform.position.z) {
				if (transform.position.z < GamePlay.player.transform.position.z + 100f && transform.GetComponent<Collider>().enabled) {
					shootableFlag=1;
					checkPointer();
				}
			}
		}
		if (shootableFlag == 1) {
			if (transform.position.z < GamePlay.player.transform.position.z) {
				if(transform.GetComponent<Enemy>().currStrength!=1000){
					shootableFlag=2;
					print("missed");
					GamePlay.agent.seriesDestroyedCount=0;
					checkPointer();
				}else{
					shootableFlag=0;
				}
			}
		}
		//distance between opponent and player
		float rangeDist=transform.position.z-GamePlay.agent.transform.position.z;
		float multiple = rangeDist / 70f;
		if (multiple < 0) {
			multiple = -multiple;
		}
		if (multiple < 1f) {
			multiple = 1f;
		}
		if (multiple > 4f) {
			multiple = 4f;
		}
		pointer.localScale = pointerScale * multiple;
		pointer.Rotate (0f, 3f, 0f);
	}




	public void enablePointer(){
		pointer.gameObject.SetActive (true);
	}


	public void disablePointer(){
		pointer.gameObject.SetActive (false);
	}

	/// <summary>
	/// Moves the pointer to the nearest shootable car ahead that is not yet destroyed.
	/// </summary>
	public void checkPointer(){
		// Hides the pointer on every child of opponentsParent, then shows it on the closest car
		// ahead that is in state 1 with strength not 1000. The strict < means that on a tie the
		// earlier child wins. Every child needs both an Opponent and an Enemy component.
		Opponent nearest=null;
		nearestDistance=500f;
		foreach(Transform car in GamePlay.agent.opponentsParent.transform){
			Opponent opp=car.GetComponent<Opponent>();
			float ahead=car.position.z-GamePlay.player.transform.position.z;
			opp.disablePointer();
			if(opp.shootableFlag==1 && car.GetComponent<Enemy>().currStrength!=1000 && ahead>0 && ahead<nearestDistance){
				nearestDistance=ahead;
				nearest=opp;
			}
		}
		if(nearest!=null) nearest.enablePointer();
	}

	/// <summary>
	/// Hides the visuals and turns off collisions. showVehicle reverses this and also restores full
	/// Enemy strength.
	/// </summary>
	public void hideVehicle(){
		center.gameObject.SetActive (false);
		shadow.gameObject.SetActive (false);
		if(smokeEffect!=null){
			Destroy(smokeEffect.gameObject);
		}
		transform.GetComponent<Collider> ().enabled = false;
	}

	public void showVehicle(){
		center.gameObject.SetActive (true);
		shadow.gameObject.SetActive (true);
		transform.GetComponent<Collider> ().enabled = true;
		transform.GetComponent<Enemy> ().setFullStrength ();
	}

	/// <summary>
	/// Returns true within 300 units of either end of the lap. For example, with lapLength 5000,
	/// currDistance 4800 gives btwDis 200 and currDistance 100 gives btwDis 4900 &gt; 4700, so both
	/// are true.
	/// </summary>
	private bool whetherOnBorder(){
		float btwDis=GamePlay.agent.lapLength-currDistance;
		if(btwDis>GamePlay.agent.lapLength-300||btwDis<300){
			return true;
		}
		return false;
	}

	private void manageSpeed(){
		// Rubber-banding: distanceFromPlayer is positive when the car is less than 20 units ahead
		// or is behind. CRIMINAL and TIME add or remove 5% of maxSpeed per 100 units; for example,
		// 200 gives 1.1x. COP uses 10% per 100 and also shifts z by 0.1 per frame.
		distanceFromPlayer = GamePlay.player.distance + 20f - distance;
		float targetSpeed = maxSpeed;
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) {
			if(distanceFromPlayer < 0){
				targetSpeed = maxSpeed - maxSpeed*(-distanceFromPlayer/100f)*0.05f;
			}
			if(distanceFromPlayer > 0){
				targetSpeed = maxSpeed + maxSpeed*(distanceFromPlayer/100f)*0.05f;
			}
		} else if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			if(distanceFromPlayer < 0){
				targetSpeed = maxSpeed - maxSpeed*(-distanceFromPlayer/100f)*0.1f;
				transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
			}
			if(distanceFromPlayer > 0){
				targetSpeed = maxSpeed + maxSpeed*(distanceFromPlayer/100f)*0.1f;
				transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+0.1f);
			}
		}

		// Target speed is floored at half of maxSpeed before the knockout and chase overrides;
		// there is no upper cap.
		if(targetSpeed<maxSpeed*0.5f){
			targetSpeed=maxSpeed*0.5f;
		}


		if (isKnockedOut == 1) {
			targetSpeed=0f;
		}

		// While chasing, a target above maxSpeed is replaced with the player's speed, or 0 if that
		// is below 0.4. With chaseFlag 2 the last acceleration is kept.
		if (chaseFlag==1&&maxSpeed<targetSpeed) {
			targetSpeed=GamePlay.player.speed.z*1f;
			if(targetSpeed<0.4f){
				targetSpeed=0f;
			}
			acceleration=targetSpeed*0.03f;
		}
		if (chaseFlag==0) {
			acceleration=maxSpeed*0.003f;
		}
		
		//SpeedUp
		if (speed.z < targetSpeed && health > 0) {
			if(speed.z < targetSpeed*0.3f){
				speed.z += acceleration*3f;
			}else{
				speed.z += acceleration;
			}
			if (speed.z > targetSpeed){speed.z = targetSpeed;}
		}
		//SpeedDown
		if (speed.z > targetSpeed) {
			speed.z -= acceleration*3f;
			if (speed.z < targetSpeed) {
				speed.z = targetSpeed;
			}
		}
			

		// After a win, cars still ahead of the player are held at the player's maxSpeed.
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			if (GamePlay.agent.winFlag == 1) {
				if (transform.position.z > GamePlay.player.transform.position.z) {
					speed.z = GamePlay.player.maxSpeed;
				}
			}
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			if (GamePlay.agent.winFlag == 1) {
				if (transform.position.z > GamePlay.player.transform.position.z) {
					speed.z = GamePlay.player.maxSpeed;
				}
			}
		}

		//Knock Out Game Type Section
		if(GamePlay.agent.knockOutFlag==1 && rank== GamePlay.agent.totalOpponents+1){
			UIFadeOut uiFadeOut= rankDot.gameObject.AddComponent<UIFadeOut>();
			uiFadeOut.shouldScale=true;
			isKnockedOut=1;
			transform.parent=null;
			GamePlay.agent.totalOpponents--;
			GamePlay.agent.knockOutFlag=0;
			GamePlay.agent.popUpKOLabel();
		}
	}


	//Timer events manager
	private void manageTimer(){
		
		// The counter resets only after exceeding 200, so timerFunction runs once every 201
		// frames.
		timerDelay++;
		if (timerDelay > 200) {
			timerDelay=0;
			timerFunction();
		}
	}
	
	
	/// <summary>
	/// Acts only when z is within 5..85, distance is above 100, and no lane change is pending. A
	/// car with positive x aims somewhere between minX and its x; a car with negative x aims
	/// between its x and maxX. A car at exactly 0 does nothing.
	/// </summary>
	private void timerFunction(){
		if (transform.position.z > 5) {
			if (transform.position.z < 85) {
				if (distance > 100f) {
					if (targetX == 0f) {
						if (transform.position.x > 0) {
							targetX = Random.Range (GamePlay.agent.minX, transform.position.x);
							speed.x = Random.Range (-0.01f, -0.03f);
						}
						if (transform.position.x < 0) {
							targetX = Random.Range (transform.position.x, GamePlay.agent.maxX);
							speed.x = Random.Range (0.01f, 0.03f);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fires once every 151 frames. The two timers run in disjoint game modes, so sharing
	/// timerDelay does not mix them.
	/// </summary>
	private void manageTimer222(){
		timerDelay++;
		if (timerDelay > 150) {
			timerDelay=0;
			timerFunction222();
		}
	}

	/// <summary>
	/// A wider z window and faster drift (0.05 to 0.08) than timerFunction. Here x == 0 counts as
	/// the positive side.
	/// </summary>
	private void timerFunction222(){
		if (transform.position.z > -500) {
			if (transform.position.z < 150) {
				if (distance > 100f) {
					if (targetX == 0f) {
						if (transform.position.x >= 0) {
							targetX = Random.Range (GamePlay.agent.minX, transform.position.x);
							speed.x = Random.Range (-0.08f, -0.05f);
						}
						if (transform.position.x < 0) {
							targetX = Random.Range (transform.position.x, GamePlay.agent.maxX);
							speed.x = Random.Range (0.05f, 0.08f);
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// In a bump, the rear car spawns a dash effect at its front and drops to 60% of the front
	/// car's speed, or 80% in COP. A checkpoint ahead of the player has its collider disabled so it
	/// fires once, turns green, and triggers a knockout.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		Opponent otherOpp = other.transform.GetComponent<Opponent>();
		if (otherOpp != null) {
			if (transform.position.z < otherOpp.transform.position.z) {
					Transform effect = Instantiate (dashEffectPrefab, new Vector3 (transform.position.x, 1, transform.position.z +  transform.GetComponent<Collider>().bounds.size.z/2), Quaternion.identity) as Transform;
					effect.parent = transform;
					if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
						speed.z = otherOpp.speed.z*0.6f;
					}
					if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
						speed.z = otherOpp.speed.z*0.8f;
					}
			}
		}
		if (other.tag == "Checkpoint") {
			if (other.transform.position.z > 0f) {
				other.transform.GetComponent<BoxCollider>().enabled=false;
				MeshRenderer checkpointChild=other.transform.GetChild(0).GetComponent<MeshRenderer>();
				checkpointChild.material.color=Color.green;
				GamePlay.agent.knockOutLastOne();
			}
		}
	}


}
