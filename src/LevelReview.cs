/*
 * Shows the pre-race lineup and the chosen level. Awake fills fifteen rival slots with shuffled
 * Monitor names and flags and puts the player in slot 15. Start shows the selected level's image
 * and number. StartGame and GoToLevels show the loading panel, load a scene and play the click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelReview : MonoBehaviour {

	public Transform loading;
	
	public RawImage rwLevelDisplay;
	public Texture[] levelImages;
	public Text levelNameLabel;
	public Image[] imgStrips;
	public RawImage[] rwFlags;
	public Texture[] flagImages;
	public Text[] playerNameLabels;
	
	/// <summary>
	/// Static handle, set to whichever instance last ran Start.
	/// </summary>
	public static LevelReview agent;
	
	int fadeFlag;
	
	void Awake()
	{
		Monitor.shufflePlayerIndexes();
		List<int> randomIndexes = Monitor.getSelectedPlayersIndexes();
		
		for(int i=0;i<15;i++)
		{
			playerNameLabels[i].text = Monitor.playerNames[randomIndexes[i]];
			// Flags cycle modulo 16, so index 17 reuses flag 1.
			rwFlags[i].texture = flagImages[randomIndexes[i]%16];
		}
		
		// SelectedFlag is read 1-based, hence the -1. Start reads SelectedLevel the same way.
		rwFlags[15].texture = flagImages[PlayerPrefs.GetInt("SelectedFlag")-1];
		playerNameLabels[15].text = ""+PlayerPrefs.GetString("PlayerName");
		imgStrips[15].color = new Color(0.19607843f,0.39215687f,0.39215687f);
		
	}
	
	// Use this for initialization
	void Start () {
		
		agent = this;
		loading.gameObject.SetActive(false);
		
		rwLevelDisplay.texture = levelImages[PlayerPrefs.GetInt("SelectedLevel")-1];
		levelNameLabel.text = "Level " +PlayerPrefs.GetInt("SelectedLevel");

		
	}
	
public void StartGame()
	{
		displayLoading();
		Application.LoadLevel("GamePlay");
		if(SoundBase.Instance!=null){
		SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		}
	}
	
	

	
	
	public void GoToLevels()
	{
		displayLoading();
		Application.LoadLevel("LevelSelection");
		if(SoundBase.Instance!=null){
		SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
		}
	}
	
	public void displayLoading(){
	
		loading.gameObject.SetActive(true);
		
	
	}
}
