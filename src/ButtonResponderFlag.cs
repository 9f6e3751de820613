/*
 * Flag picker built from buttons of one class. Button 0 shows the chosen flag and toggles a
 * selector panel. Buttons with other numbers store their number as SelectedFlag and, through the
 * static agent, tell button 0 to show it.
 */
using UnityEngine;




using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using VacuumShaders.CurvedWorld;

public class ButtonResponderFlag : ButtonListener 
{
	public Transform flagSelector;
	public int buttonNumber = 0;
	public Texture[] flagImages;
	public static ButtonResponderFlag agent;

	public override void OnAwake()
	{		
		if(buttonNumber==0)
		{
			agent = this;
			// GetInt returns 0 for a missing key, so a first run defaults to flag 2.
			if(PlayerPrefs.GetInt("SelectedFlag")==0)
				PlayerPrefs.SetInt("SelectedFlag", 2);
			
		}
	}

	public override void OnStart()
	{
		if(buttonNumber==0)
		{
			flagSelector.gameObject.SetActive(false);
			setFlag();
		}
		
	}
	public override void OnUpdate()
	{
	}
	public override void OnButtonClicked()
	{
		print(GUIEvents.isAlertActived);
		// Clicks act only while no alert is active.
		isEnabled = GUIEvents.isAlertActived==0;
		if(isEnabled)
		{
			if(buttonNumber==0)
			{
				launchFlagSelector();
				return;
			}
			
			PlayerPrefs.SetInt("SelectedFlag", buttonNumber);
			
			
			agent.setFlag();
		}

	}
	public void launchFlagSelector()
	{
		if(!flagSelector.gameObject.activeSelf)
		{
			flagSelector.gameObject.SetActive(true);
			flagSelector.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			flagSelector.gameObject.SetActive(false);
		}
	}
	public void setFlag()
	{
		flagSelector.gameObject.SetActive(false);
		// Flag numbers are 1-based, so SelectedFlag 2 shows flagImages[1]. Updating buttonUp,
		// buttonClicked and buttonExit keeps the base class from reverting to the old flag after a
		// release.
		rawImageComponent.texture = flagImages [PlayerPrefs.GetInt ("SelectedFlag") - 1];
		
		buttonUp = rawImageComponent.texture;
		buttonClicked = buttonUp;
		buttonExit = buttonUp;		
	}
}
