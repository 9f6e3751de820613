/*
 * Shows a six-row leaderboard in criminal games: the top three positions plus three rows near the
 * player, refreshed every 0.4 seconds of real time. Names come from namesAsPerPositions, which
 * other code fills and which is read by index as position minus one; getNameAt shortens them for
 * display. When a row's name changes, setNameLabel flips the label shut and open with iTween and
 * tints the row green if it shows the player's name. Writes to the array before Awake are lost,
 * since Awake replaces it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RankPalletsManager : MonoBehaviour {
	
	public Text [] snoLabels; // up to 3 labels
	public Text [] positionLabels; //up to 6 labels
	public Text [] nameLabels; //up to 6 labels
	/// <summary>
	/// Set in Awake so other scripts can reach this instance; the last instance to wake wins.
	/// </summary>
	public static RankPalletsManager agent;
	
	//Criminal
	public string[] namesAsPerPositions;
	
	//Time
	float updateInterval = 0;
	double lastInterval;
	
	void Awake(){
		agent = this;
		// Sixteen slots, one per position; no rank window below reads past index 15.
		namesAsPerPositions = new string[16];
		for(int i=0;i<16;i++){
			namesAsPerPositions[i] = "---";
		}
		
		// Disabling the object stops Update, so the pallets never refresh in other game types.
		if(PlayerPrefs.GetInt("GameType") != (int)CHASE_GAME_TYPES.CRIMINAL){
			//not a criminal game, hide the pallets
			this.gameObject.SetActive(false);
		}
	}
	
	void Update(){
		float timer;
		
		/*
		* Is called every frame for a cycle
		*/
		timer = Time.realtimeSinceStartup;
		updateInterval = 0.4f;
		if (timer > lastInterval + updateInterval)
		{
			lastInterval = timer;
			// The 0.4 s period is longer than the 0.2 s delay in setNameLabel, so a started flip
			// has written its text before the next comparison and is not restarted.
			updatePallets();	
		}
	}
	
	void updatePallets(){
		// At rank 15 or worse the lower rows stay on positions 14 to 16, which are indices 13 to
		// 15.
		if(GamePlay.player.rank >= 15){ //covers 15th rank and beyond.
			positionLabels[0].text = ""+1;
			positionLabels[1].text = ""+2;
			positionLabels[2].text = ""+3;
			positionLabels[3].text = ""+14;
			positionLabels[4].text = ""+15;
			positionLabels[5].text = ""+16;
			
			// The top three rows are written directly, with no flip and no highlight change.
			nameLabels[0].text = getNameAt(0);
			nameLabels[1].text = getNameAt(1);
			nameLabels[2].text = getNameAt(2);
			
			if(nameLabels[3].text != getNameAt(13))
				StartCoroutine(setNameLabel(3,getNameAt(13)));
			
			if(nameLabels[4].text != getNameAt(14))
				StartCoroutine(setNameLabel(4,getNameAt(14)));
			
			if(nameLabels[5].text != getNameAt(15))
				StartCoroutine(setNameLabel(5,getNameAt(15)));
		}
		else if(GamePlay.player.rank > 4){
			
			positionLabels[0].text = ""+1;
			positionLabels[1].text = ""+2;
			positionLabels[2].text = ""+3;
			// The rows centre on the player: rank 7 shows positions 6, 7 and 8, read from indices
			// 5, 6 and 7.
			positionLabels[3].text = ""+(GamePlay.player.rank - 1);
			positionLabels[4].text = ""+(GamePlay.player.rank);
			positionLabels[5].text = ""+(GamePlay.player.rank + 1);
			
			nameLabels[0].text = getNameAt(0);
			nameLabels[1].text = getNameAt(1);
			nameLabels[2].text = getNameAt(2);
			
			if(nameLabels[3].text != getNameAt(GamePlay.player.rank - 2))
				StartCoroutine(setNameLabel(3,getNameAt(GamePlay.player.rank - 2)));
			
			if(nameLabels[4].text != getNameAt(GamePlay.player.rank -1))
				StartCoroutine(setNameLabel(4,getNameAt(GamePlay.player.rank -1)));
			
			if(nameLabels[5].text != getNameAt(GamePlay.player.rank))
				StartCoroutine(setNameLabel(5,getNameAt(GamePlay.player.rank)));
		}
		else if(GamePlay.player.rank <= 4){
			
			positionLabels[0].text = ""+1;
			positionLabels[1].text = ""+2;
			positionLabels[2].text = ""+3;
			positionLabels[3].text = ""+4;
			positionLabels[4].text = ""+5;
			positionLabels[5].text = ""+6;
			
			if(nameLabels[0].text != getNameAt(0))
				StartCoroutine(setNameLabel(0,getNameAt(0)));
			
			if(nameLabels[1].text != getNameAt(1))
				StartCoroutine(setNameLabel(1,getNameAt(1)));
			
			if(nameLabels[2].text != getNameAt(2))
				StartCoroutine(setNameLabel(2,getNameAt(2)));
			
			if(nameLabels[3].text != getNameAt(3))
				StartCoroutine(setNameLabel(3,getNameAt(3)));
			
			if(nameLabels[4].text != getNameAt(4))
				StartCoroutine(setNameLabel(4,getNameAt(4)));
			
			if(nameLabels[5].text != getNameAt(5))
				StartCoroutine(setNameLabel(5,getNameAt(5)));
		}
	}
	
	/// <summary>
	/// Cuts names longer than 13 characters to 13 plus "...", so a 20-character name becomes 16.
	/// updatePallets compares labels against this shortened form.
	/// </summary>
	string getNameAt(int indx){
		string temp = namesAsPerPositions[indx];
		if(temp.Length > 13){
			temp = temp.Substring(0,13);
			temp += "...";
		}
		return temp;
	}
	
	/*
	 * Name transforms on nameLabels with animations.
	 */
	IEnumerator setNameLabel(int indx, string name){
		Text nmLabel = nameLabels[indx];
		
		//close
		iTween.Stop( nmLabel.gameObject );
		iTween.ScaleTo( nmLabel.gameObject , iTween.Hash("scale", new Vector3(1,0,1), "time", 0.2f) );
		
		yield return new WaitForSeconds(0.2f);
		
		//open
		nmLabel.text = name;
		iTween.Stop( nmLabel.gameObject );
		iTween.ScaleTo( nmLabel.gameObject , iTween.Hash("scale", new Vector3(1,1,1), "time", 0.2f) );
		
		//present player's highlight
		if(name != null && name.CompareTo(GamePlay.player.name) == 0){
			//present player
			positionLabels[indx].transform.parent.GetComponent<Image>().color = new Color(0.39215687f,1,0.27450982f);
		}
		else{
			// Resets the row colour so a green tint does not stay after the player leaves that
			// row.
			positionLabels[indx].transform.parent.GetComponent<Image>().color = Color.white;
		}
	}
}
