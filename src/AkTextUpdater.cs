/*
 * Runs one HUD text whose role is picked by number. Start reads GamePlay.agent.gameType once to
 * hide or move the roles that do not apply to the current mode. After that, Update reads shared
 * state on GamePlay.player and GamePlay.agent each frame and writes the text only when the new
 * string differs. The speed and timer roles also limit how often they refresh, using real time.
 * The nitro role plays a scale pop when its value changes, and the shooting-score role shows each
 * gain through a short coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AkTextUpdater : MonoBehaviour {
	public int number;
	private Text textComponent;
	Vector3 ActualScale;
	public float updateInterval;
	private double lastInterval;

	void Start () {
		textComponent = transform.GetComponent<Text> ();
		ActualScale = transform.localScale;
		print ("text gameplay "+GamePlay.agent);
		// GamePlay.agent must already be set when this Start runs, because every branch reads its
		// gameType.
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			if(number==2||number==3){
				transform.gameObject.SetActive(false);
			}
			if(number==6){
				// Moves the element up by 40 scaled to a 768-pixel reference height, so a
				// 1536-pixel-tall screen moves it 80.
				transform.position+=new Vector3(0,40*Screen.height/768f,0);
			}
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			if(number==2){
				transform.gameObject.SetActive(false);
			}
			if(number==3){
				StartCoroutine(setRespectiveColor());
			}
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) {
			if(number==2){
				transform.gameObject.SetActive(false);
			}
			if(number==3){
				transform.gameObject.SetActive(false);
			}
			if(number==6){
				transform.gameObject.SetActive(false);
			}
		} else {
			if(number==11){
				transform.parent.gameObject.SetActive(false);
			}
			if(number==12){
				transform.parent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The short wait moves the colour change onto a later frame instead of running it inside
	/// Start.
	/// </summary>
	IEnumerator setRespectiveColor(){
		yield return new WaitForSeconds (0.01f);
		transform.GetComponent<Gradient> ().enabled = false;
		transform.GetComponent<Outline> ().effectColor = Color.black;
	}
	
	void Update () {
		if (number == 1){ 
			// Truncates the distance and pads it to four digits, so 7.8 becomes "0007 Units".
			if(textComponent.text != ""+stringIn00xFormat((int)GamePlay.player.distance)+ " Units"){
				textComponent.text = ""+stringIn00xFormat((int)GamePlay.player.distance)+ " Units";
			}
		}
		else if(number == 2){
			if(textComponent.text != ""+GamePlay.player.rank){
				textComponent.text = ""+GamePlay.player.rank;
			}
		}
		else if(number == 3){
			if(GamePlay.agent.gameType!=(int)CHASE_GAME_TYPES.PLANE){
				if(textComponent.text!="LAP: "+GamePlay.player.lap+"/"+GamePlay.agent.totalLaps){
					textComponent.text="LAP: "+GamePlay.player.lap+"/"+GamePlay.agent.totalLaps;
				}
			}
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE){
				if(textComponent.text!=""+GamePlay.agent.totalDestroyed+"/"+GamePlay.agent.toBeDestroyed){
					textComponent.text=""+GamePlay.agent.totalDestroyed+"/"+GamePlay.agent.toBeDestroyed;
				}
			}
		}
		else if(number == 4){
			// Ranks 1, 21 and 31 get "st", ranks 2, 22 and 32 get "nd", and ranks 3, 23 and 33 get
			// "rd". All other ranks, including 11 to 13, keep "th".
			string th = "th";
			if(GamePlay.player.rank==1 || GamePlay.player.rank==21 || GamePlay.player.rank==31){
				th="st";
			}
			if(GamePlay.player.rank==2 || GamePlay.player.rank==22 || GamePlay.player.rank==32){
				th="nd";
			}
			if(GamePlay.player.rank==3 || GamePlay.player.rank==23 || GamePlay.player.rank==33){
				th="rd";
			}
			if(textComponent.text != ""+th){
				textComponent.text = ""+th;
			}
		}
		else if(number == 5){
			// Refreshes at most once per 0.05 s of unscaled real time. lastInterval starts at
			// zero, so the first frame always writes. Speed is shown as z/2*180, so a z speed of
			// 10 displays 900.
			float time = Time.realtimeSinceStartup;
			updateInterval = 0.05f;
			if(time > lastInterval + updateInterval)
			{
				lastInterval = time;
				if(textComponent.text!=""+(int)((GamePlay.player.speed.z/2f)*180)){
					textComponent.text=""+(int)((GamePlay.player.speed.z/2f)*180);
				}
			}
		}
		else if(number==6){
			// For a gameTime of 125.37, m is 2, s is 5 and ms is 37/10 = 3. The tenths digit is
			// then followed by "0", giving "02.05.30".
			int m = (int)GamePlay.agent.gameTime/60;
			int s = (int)GamePlay.agent.gameTime%60;
			int ms = (int)(GamePlay.agent.gameTime*100)%100;
			ms=ms/10;
			string M = ""+m;
			string S = ""+s;
			string ss = ms+"0";
			if (m<10)
				M="0"+m;
			if (s<10)
				S="0"+s;
			
			string timeText="";
			{
				timeText = ""+M+"."+S+"."+ss;
			}
			
			float time = Time.realtimeSinceStartup;
			updateInterval = 0.1f;
			if(time > lastInterval + updateInterval)
			{
				lastInterval = time;
				if(textComponent.text!=""+timeText){
					textComponent.text=""+timeText;
				}
			}
		}
		else if(number==7){
			// Any change in the nitro count, up or down, triggers a pop to 1.5 times the size.
			if(textComponent.text!=""+GamePlay.agent.nitroCount){
				textComponent.text=""+GamePlay.agent.nitroCount;
				scaleEffect(1.5f);
			}
		}else if(number==8){
			// Adds one to the opponent count so the player is included: 5 opponents show "/6".
			if(textComponent.text!="/"+(GamePlay.agent.totalOpponents+1)){
				textComponent.text="/"+(GamePlay.agent.totalOpponents+1);
			}
		}else if(number==9){
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.CRIMINAL||GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.TIME){
				if(textComponent.text!="position"){
					textComponent.text="position";
				}
			}	
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.COP){
				if(textComponent.text!="takedowns"){
					textComponent.text="takedowns";
				}
			}			
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE){
				if(textComponent.text!="smashes"){
					textComponent.text="smashes";
				}
			}
		}else if(number==10){
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.CRIMINAL||GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.TIME){
				if(textComponent.text!="saved fuel"){
					textComponent.text="saved fuel";
				}
			}
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.COP||GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE){
				if(textComponent.text!="saved time"){
					textComponent.text="saved time";
				}
			}
		}
		else if(number==11){
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
				// StopAllCoroutines cancels any pending addScore, so only the newest gain is
				// shown. Writing prevShootingScore back to the shared agent stops the same gain
				// from being replayed on the next frame.
				if(GamePlay.agent.prevShootingScore<GamePlay.agent.shootingScore){
					StopAllCoroutines();
					StartCoroutine(addScore(GamePlay.agent.shootingScore-GamePlay.agent.prevShootingScore));
					GamePlay.agent.prevShootingScore=GamePlay.agent.shootingScore;
				}
			}
		}else if(number==12){
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
				// Shows the power as a 1-based multiplier, so currentPower 0 displays "x 1".
				if(textComponent.text!="x "+(Monitor.currentPower+1)){
					textComponent.text="x "+(Monitor.currentPower+1)+"";
				}
			}
		}else if(number==13){
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
				if(textComponent.text!=""+GamePlay.agent.shootingBestScore){
					textComponent.text=""+GamePlay.agent.shootingBestScore;
				}
			}
		}else if(number==14){
			if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.OUTRUN){
				if(textComponent.text!=""+GamePlay.agent.shootingScore){
					textComponent.text=""+GamePlay.agent.shootingScore;
				}
			}
		}
	}

	/// <summary>
	/// Shows the old score plus the gain, so a score of 150 after a gain of 50 reads "100+50".
	/// After half a second it shows the total.
	/// </summary>
	IEnumerator addScore(int scr){
		textComponent.text=""+(GamePlay.agent.shootingScore-scr)+"+"+scr;
		yield return new WaitForSeconds(0.5f);
		textComponent.text=""+GamePlay.agent.shootingScore;
	}

	/// <summary>
	/// Grows the object over 0.1 s. When the tween ends, iTween calls scaleActual on this object,
	/// which stops the tweens and eases back to the scale saved in Start.
	/// </summary>
	void scaleEffect(float scl){
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",ActualScale*scl,"time",0.1f,"easetype",iTween.EaseType.easeInSine,"oncomplete","scaleActual","oncompletetarget",gameObject));
	}
	
	void scaleActual(){
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale",ActualScale,"time",0.1f,"easetype",iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Uses the same padding as the four-digit helper but pads to six digits, so 5 gives "000005".
	/// </summary>
	string stringIn00xxxFormat(int n) {
		if(n/10==0){
			return "00000"+n;
		}
		if(n/100==0){
			return "0000"+n;
		}
		if(n/1000==0){
			return "000"+n;
		}
		if(n/10000==0){
			return "00"+n;
		}
		if(n/100000==0){
			return "0"+n;
		}
		return ""+n;
	}

	string stringIn00xFormat(int n) {
		if(n/10==0){
			return "000"+n;
		}
		if(n/100==0){
			return "00"+n;
		}
		if(n/1000==0){
			return "0"+n;
		}
		return ""+n;
	}
}
