/*
 * Concrete button whose inspector-set buttonNumber picks what a click does. Every click plays the
 * shared click sound; then the button advances, returns to menus, reloads the level, or swaps to
 * menu music. Buttons 2, 5 and 6 are also switched off while a purchase flag or a level-selection
 * animation flag equals 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Runtime.Serialization.Formatters.Binary;
using VacuumShaders.CurvedWorld;
using UnityEngine.SceneManagement;

public class ButtonResponder : ButtonListener 
{
	/// <summary>
	/// Matched in respondToButtonClick; 0 and any value outside 1 to 6 only play the click sound.
	/// </summary>
	public int buttonNumber = 0;
	
	public override void OnStart()
	{
		
	}
	public override void OnButtonDown()
	{
		
	}
	public override void OnButtonClicked()
	{
		respondToButtonClick() ;
		
	}
	void respondToButtonClick()
	{
        if (SoundBase.Instance != null)
        {
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        }
		switch (buttonNumber)
		{
			case 1:
				RaceCompletedStats.agent.respondToNextButton();
				break;
			
			case 2://back to main menu
				SceneManager.LoadScene("MainMenu");
				break;
			
			case 3:// restart this level
				if (SoundBase.Instance != null)
				{
					SoundBase.Instance.GetComponent<AudioSource>().mute = false;
				}
				SceneManager.LoadScene(Application.loadedLevelName);
				break;

			// Menu music is swapped in only if the audio source is already playing. The
			// destination depends on the game type: OUTRUN goes to the main menu, anything else
			// goes to level selection.
			case 4://replay levels
                if (SoundBase.Instance != null && SoundBase.Instance.GetComponent<AudioSource>().isPlaying)
				{
                    SoundBase.Instance.GetComponent<AudioSource>().Stop();
                    SoundBase.Instance.GetComponent<AudioSource>().mute = false;
                    SoundBase.Instance.GetComponent<AudioSource>().clip = SoundBase.Instance.menuMusic;
                    SoundBase.Instance.GetComponent<AudioSource>().loop = true;
                    SoundBase.Instance.GetComponent<AudioSource>().Play();
				}
				if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
					Application.LoadLevel("MainMenu");
				else 
					Application.LoadLevel("LevelSelection");
				break;

            case 5:
                SceneManager.LoadScene("LevelSelection");
                break;

            case 6:
                break;
		}
		
	}
	public override void OnUpdate()
	{
        // These buttons are disabled when either flag equals 1, and enabled only when purchaseFlag
        // is 0 and there is no LevelSelection agent or its animationFlag is 0.
        if (buttonNumber == 2 || buttonNumber == 5 || buttonNumber == 6)
        {
            if (JCBridge.purchaseFlag == 1 || (LevelSelection.agent != null && LevelSelection.agent.animationFlag == 1))
            {
                isEnabled = false;
            }
            if (JCBridge.purchaseFlag == 0)
            {
                if (LevelSelection.agent != null)
                {
                    if (LevelSelection.agent.animationFlag == 0)
                    {
                        isEnabled = true;
                    }
                }
                else
                {
                    isEnabled = true;
                }
            }
        }
	}
}
