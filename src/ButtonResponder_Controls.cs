/*
 * Maps touch buttons, picked by buttonNumber, onto input fields shared through GamePlay.agent and
 * Monitor. Hold and down set throttle, steering or the fire flag, and exit and click clear them
 * again. Button 4 spends a stored nitro and button 5 changes the player texture. In Tilt control
 * mode, OnStart hides the buttons the mode or game type does not use.
 */
using UnityEngine;

public class ButtonResponder_Controls : ButtonListener
{
	/** middle brake and nitro amount **/
	public int buttonNumber;
	
	public override void OnStart(){
		if(GamePlay.agent.control_type == GamePlay.CONTROLS_TYPE.Tilt){	
			switch(buttonNumber){
				case 1: 
					if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) gameObject.SetActive(false);
					break;
				case 2: gameObject.SetActive(false); break;
				case 3: gameObject.SetActive(false); break;
				case 4: 
					RectTransform rt4 = transform.GetComponent<RectTransform>();
					// Button 4 is moved to a y of -180 scaled to screen height, e.g. -270 at 1152
					// pixels.
					rt4.anchoredPosition = new Vector2( rt4.anchoredPosition.x, -180 * Screen.height / 768f);
					
					if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) gameObject.SetActive(false);
					if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN) gameObject.SetActive(false);
					break;
				case 10: if(GamePlay.agent.gameType != (int)CHASE_GAME_TYPES.OUTRUN) gameObject.SetActive(false); break;
			}
		}
	}

	public override void OnButtonHold() {
		switch(buttonNumber){
			case 1:
				GamePlay.agent.inputVertical = 1;
				GamePlay.agent.inputFlag = 1;
				break;
			case 2:
				GamePlay.agent.inputRLButtons = 1;
				break;
			case 3:
				GamePlay.agent.inputRLButtons = -1;
				break;		
			case 10: Monitor.shouldFire = true; break;		
		}
	}
	
	// this is for remote application for PC testing
	public override void OnButtonExit() {
		switch(buttonNumber){
			case 1: 
				GamePlay.agent.inputVertical = 0;
				break;
			case 2:	
				// Only clears steering set by this button, so if button 3 has since set -1 that
				// press is not cancelled.
				if(GamePlay.agent.inputRLButtons == 1) GamePlay.agent.inputRLButtons = 0;
				break;
			case 3:
				if(GamePlay.agent.inputRLButtons == -1) GamePlay.agent.inputRLButtons = 0;
				break;
			case 10: Monitor.shouldFire = false; break;		
		}
	}
	
	// this is for remote application for PC testing
	public override void OnButtonDown() {
		// Marks input as remote; unlike hold, down does not handle the fire button 10.
		GamePlay.agent.isRemote = true;
		switch(buttonNumber){
			case 1: 
				GamePlay.agent.inputVertical = 1;
				GamePlay.agent.inputFlag = 1;
				break;
			case 2: 
				GamePlay.agent.inputRLButtons = 1;
				break;
			case 3:
				GamePlay.agent.inputRLButtons = -1;
				break;	
		}
	}
	
	public override void OnButtonClicked () {
		respondToButtonClick();		
	}
	
	private void respondToButtonClick(){
		switch(buttonNumber){
			case 1: 
				GamePlay.agent.inputVertical = 0; 
				break;
			case 2:	
				if(GamePlay.agent.inputRLButtons == 1) GamePlay.agent.inputRLButtons = 0;
				break;
			case 3: 
				if(GamePlay.agent.inputRLButtons == -1) GamePlay.agent.inputRLButtons = 0;
				break;
			
			case 4: assignNitro(); break;
			case 5: GamePlay.player.changeTexture(); break;
			case 10: Monitor.shouldFire = false; break;	
		}	
	}

	
	/** extra available features **/ 
	public override void OnUpdate()	{
		// action for computer key btns
		if(buttonNumber == 4 && (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)){
			// In the OSX or Windows editor the Jump key also spends a nitro for button 4.
			if(Input.GetButtonDown("Jump")){
				assignNitro();
			}
		}
	}
	
	public void assignNitro(){
		// Does nothing when no nitro is left. Criminal and time modes refill nitro to 100 and cop
		// mode to 25, while other modes only lose a count.
		if(GamePlay.agent.nitroCount > 0){
			GamePlay.agent.nitroCount--;
			if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) GamePlay.agent.nitro = 100;
			if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) GamePlay.agent.nitro = 25;
			
			// audio sound applied
			if(SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.nitroLaunch);
		}
	}
}
