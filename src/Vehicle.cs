/*
 * Tracks a racer's distance, lap and finish against GamePlay's lap settings, spins its wheels and
 * positions a rank marker. Subclasses hook in through OnAwake, OnStart and OnUpdate; OnUpdate runs
 * even while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Vehicle : MonoBehaviour {

	public Transform wheelsParent;
	public int assignedIndex;
	public string name;

	public Vector3 speed;
	public float maxSpeed;
	public float acceleration;
	public float distance;
	public int lap;
	public int rank;
	public int reached;
	public int isKnockedOut;
	public Image rankLine;
	public Image rankDot;
	public float timeTaken;
	public float currDistance;
	[HideInInspector]
	public float speedBackUp;


	void Awake(){
		OnAwake();
	}
	void Start () {
		distance=-(GamePlay.agent.lapArch.position.z-transform.position.z);
		currDistance=distance;
		lap=1;
		reached=0;
		OnStart();
	}

	void Update () {
		OnUpdate();
		if(GamePlay.agent.isPaused==1)return;

		distance+=speed.z;
		// This uses lap from the previous frame; lap is recomputed further down.
		currDistance=distance-GamePlay.agent.lapLength*(lap-1);
		if(rank>0 && rank<=16 && reached==0){
			RankPalletsManager.agent.namesAsPerPositions[rank-1]=name;
		}
		if(wheelsParent){
			for (int i=0; i<wheelsParent.childCount; i++) {
				wheelsParent.GetChild(i).Rotate(speed.z*30*Time.deltaTime*60,0,0);
			}
		}
		// With lapLength 1000, distance 2500 gives lap 3.
		lap=1+(int)(distance/GamePlay.agent.lapLength);
		if(rankLine){
			// The marker moves from y -300 at lap start to 300 at a full lap; half a lap puts it
			// at 0.
			rankLine.rectTransform.anchoredPosition=new Vector2(5,-300+600*(currDistance/GamePlay.agent.lapLength));
		}
		// Finishing happens once, on the first frame lap exceeds totalLaps, unless the vehicle was
		// knocked out.
		if(lap>GamePlay.agent.totalLaps && reached==0 && isKnockedOut==0){
			reached=1;
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.TIME){
				GamePlay.agent.knockOutLastOne();	
			}
			timeTaken=GamePlay.agent.gameTime;
			RaceComplete.agent.setTimeLabel(rank, timeTaken);

		}

		if(rankLine){
			// Laps above 5 keep the previous color.
			switch (lap) {
			case 1:
				rankLine.color=Color.white;
				break;
			case 2:
				rankLine.color=Color.green;
				break;
			case 3:
				rankLine.color=Color.red;
				break;
			case 4:
				rankLine.color=Color.blue;
				break;
			case 5:
				rankLine.color=Color.magenta;
				break;
			}
		}
	}

	public virtual void OnUpdate(){}
	public virtual void OnStart(){}
	public virtual void OnAwake(){}
}
