/*
 * Throws an object sideways along a parabolic arc after rollRight or rollLeft, keeping its shadow
 * on the ground and spinning its body. activate fits y = A x² + B x + C through three points, and
 * Update steps x each frame and reads y from the curve. On landing the speeds shrink and a new arc
 * is fitted, then an explosion is spawned and the roll stops; in PLANE and OUTRUN modes the
 * Opponent on the same object is also hidden.
 */
using UnityEngine;

public class RollOn : MonoBehaviour {
	public AudioClip blast;
	public Transform body;
	public Transform shadow;
	public Transform explosion;
	Transform exp;
	Vector3 shadowOrgPosition;
	float xOfArrow;
	float yOfArrow;
	float speedX;
	float speedY;
	float A;
	float B;
	float C;
	float Coef;
	float x1,y1;
	float x2,y2;
	float x3,y3;
	[HideInInspector]
	public int isInAir;
	public int bounceCount;
	Vector3 prevPosition;
	public bool rollFlag;
	public bool debugFlag;

	// Use this for initialization
	void Start () {
		rollFlag=false;
		if(debugFlag){
			Instantiate(explosion, new Vector3(0,0,-10), Quaternion.identity);
		}
		debugFlag=false;
		speedX=0.06f;
		speedY=0.03f;
		// The root sits at the origin while shadow.position is read, so shadowOrgPosition is the
		// shadow position with the root at zero; it is added back as an offset when the roll ends.
		Vector3 p=transform.position;
		transform.position=Vector3.zero;
		isInAir=0;
		bounceCount=0;
		shadowOrgPosition=shadow.position;
		transform.position=p;
		GetComponent<AudioSource>().volume=1;
		// An Option4 preference of 2 mutes the blast sound.
		if(PlayerPrefs.GetInt("Option4")==2){
			GetComponent<AudioSource>().volume=0;
		}
	}

	public void rollRight(){
		speedX=0.1f;
		if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
			speedX=0.2f;
		}
		activate();
	}

	public void rollLeft(){
		speedX=-0.1f;
		if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
			speedX=-0.2f;
		}
		activate();
	}
	
	void activate(){
		speedY=0.15f;
		x1=transform.position.x;
		y1=transform.position.y;
		// The peak lies 25 steps of speed ahead and the landing point 50 steps ahead at the start
		// height; for speedX 0.1 from (0,0) the points are (0,0), (2.5,3.75) and (5,0), giving A
		// -0.6, B 3, C 0 and a peak height of 3.75.
		x2=transform.position.x+(speedX*25);
		y2=transform.position.y+(speedY*25);
		x3=transform.position.x+(speedX*50);
		y3=transform.position.y;
		xOfArrow=x1;
		// Coef is the determinant built from x1, x2 and x3; rollRight and rollLeft always set a
		// nonzero speedX, so the three x values differ and Coef is never zero.
		Coef=(x1*x1)*(x2-x3)-(x1)*(x2*x2-x3*x3)+(x2*x2*x3-x2*x3*x3);
		A=(y1*(x2-x3)-(x1)*(y2-y3)-(x2*y3-y2*x3))/Coef;
		B=((x1*x1)*(y2-y3)-y1*(x2*x2-x3*x3)+(x2*x2*y3-y2*x3*x3))/Coef;
		C=(x1*x1*(x2*y3-y2*x3)-x1*(x2*x2*y3-y2*x3*x3)+y1*(x2*x2*x3-x2*x3*x3))/Coef;
		isInAir=0;
		prevPosition=transform.position;
		rollFlag=true;
	}

	// Update is called once per frame
	void Update () {
		float efix=0;
		if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
			efix=-0.1f;
		}

		if(rollFlag){
			xOfArrow=transform.position.x;
			xOfArrow+=(0.9f*speedX)*(Time.deltaTime*60);
			yOfArrow=A*xOfArrow*xOfArrow+B*xOfArrow+C;
			transform.position=new Vector3(xOfArrow,yOfArrow, transform.position.z+efix);
			shadow.position=new Vector3(transform.position.x,0.01f,transform.position.z);
			// val exceeds 1.5 only once y drops below -8.5.
			float val=1-((yOfArrow+5)/7);
			if(GamePlay.agent.gameType<(int)CHASE_GAME_TYPES.PLANE){
				body.Rotate(transform.rotation.x,transform.rotation.y,transform.rotation.z-((transform.position.x-prevPosition.x)*175));
			}
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
				body.Rotate(transform.rotation.x,transform.rotation.y,transform.rotation.z-((transform.position.x-prevPosition.x)*100));
			}

			if(transform.position.y>0 && isInAir==0){
				isInAir=1;
			}
			// Because the end check comes later in the same frame, the first landing sets
			// bounceCount to 1 and ends the roll.
			if(transform.position.y<0 && isInAir==1){
				isInAir=0;
				bounceCount++;
				Time.timeScale=1;
				if(GamePlay.agent.targetOpponent!=null){
					GamePlay.agent.targetOpponent.GetComponent<Opponent>().speed.z=GamePlay.agent.targetOpponent.GetComponent<Opponent>().speedBackUp;
				}
				speedX*=0.8f;
				speedY*=0.75f;

				// After the 0.8 decay a 0.1 roll falls to 0.08 and stays silent, while a 0.2 roll
				// falls to 0.16 and plays the blast.
				float som=speedX>0?speedX:-speedX;
				if(som>0.09f){
					GetComponent<AudioSource>().PlayOneShot(blast);
				}
				x1=transform.position.x;
				y1=transform.position.y;
				x2=transform.position.x+(speedX*25);
				y2=transform.position.y+(speedY*25);
				x3=transform.position.x+(speedX*50);
				y3=transform.position.y;
				xOfArrow=x1;
				Coef=(x1*x1)*(x2-x3)-(x1)*(x2*x2-x3*x3)+(x2*x2*x3-x2*x3*x3);
				A=(y1*(x2-x3)-(x1)*(y2-y3)-(x2*y3-y2*x3))/Coef;
				B=((x1*x1)*(y2-y3)-y1*(x2*x2-x3*x3)+(x2*x2*y3-y2*x3*x3))/Coef;
				C=(x1*x1*(x2*y3-y2*x3)-x1*(x2*x2*y3-y2*x3*x3)+y1*(x2*x2*x3-x2*x3*x3))/Coef;
				}
			if(debugFlag){
				print(val);
			}

			float spd=speedY>0?speedY:-speedY;
			if(spd<0.015f){
				rollFlag=false;
				transform.position=new Vector3(transform.position.x,transform.position.y,-1);
				body.rotation=Quaternion.Euler(0,0,0);

			}
			if(val>1.5f || bounceCount>=1){
				rollFlag=false;
				exp=Instantiate(explosion, transform.position, Quaternion.identity) as Transform;
				transform.position=new Vector3(transform.position.x,transform.position.y,-1);
				shadow.position=new Vector3(transform.position.x+shadowOrgPosition.x,
				                            transform.position.y+shadowOrgPosition.y,
				                            transform.position.z+shadowOrgPosition.z);
				bounceCount=0;
				if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
					transform.GetComponent<Opponent>().hideVehicle();
				}
			}
			prevPosition=transform.position;
		}
		
		if(exp){
			exp.position=new Vector3(exp.position.x,exp.position.y,exp.position.z-efix);
		}

	}
}
