/*
 * Level-pick button: a click with buttonNumber up to 8 saves that number as SelectedLevel and
 * loads the GamePlay scene; larger numbers do nothing.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using VacuumShaders.CurvedWorld;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class ButtonResponderDummyMaps : ButtonListener 
{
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

        if (buttonNumber > 8)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", buttonNumber);

        SceneManager.LoadScene("GamePlay");
		
	}
	public override void OnUpdate()
	{
		
		
	}
}
