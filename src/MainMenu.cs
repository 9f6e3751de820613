/*
 * Prepares saved progress and the main menu screen. Awake runs before Start, so by the time Start
 * reads PlayerPrefs the keys are already in place. Awake can wipe all prefs, seeds rank keys on a
 * fresh install, and applies the inspector unlock switches. It also records whether in-app bundles
 * are enabled. Start then sets up the remove-ads button, slides the title in, starts the menu
 * music if none is playing, and shows the best shooting score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

public class MainMenu : MonoBehaviour
{
    public Image title;
    public Text shootingBest;

    public bool deletePrefs;
    public bool unlockAllCars;
    public bool unlockAllLevels;

    public bool inAppsEnabled = true; //true to enable bundles, false to disable

    void Awake()
    {
        Application.targetFrameRate = 60;

        if (deletePrefs)
            PlayerPrefs.DeleteAll();

        // GetInt returns 0 for a missing key, so this block runs only until FirstTimeFlag is
        // written as 1. Each of the three rank series gets -1 for levels 1 to 30, then 0 for level
        // 1 alone.
        if (PlayerPrefs.GetInt("FirstTimeFlag") == 0)
        {
            for (int i = 1; i <= 30; i++)
            {
                PlayerPrefs.SetInt("LevelRank_" + i, -1);
                PlayerPrefs.SetInt("HPLevelRank" + i, -1);
                PlayerPrefs.SetInt("SCLevelRank" + i, -1);
            }

            PlayerPrefs.SetInt("LevelRank_" + 1, 0);

            PlayerPrefs.SetInt("FirstTimeFlag", 1);

            PlayerPrefs.SetInt("HPLevelRank" + 1, 0);
            PlayerPrefs.SetInt("SCLevelRank" + 1, 0);

            print("Fist.....");

        }

        if (unlockAllCars)
        {
            PlayerPrefs.SetInt("VehicleStatus1", 1);
            PlayerPrefs.SetInt("VehicleStatus2", 1);
            PlayerPrefs.SetInt("VehicleStatus3", 1);
            PlayerPrefs.SetInt("VehicleStatus4", 1);
            PlayerPrefs.SetInt("VehicleStatus5", 1);
            PlayerPrefs.SetInt("VehicleStatus6", 1);
            PlayerPrefs.SetInt("VehicleStatus7", 1);
            PlayerPrefs.SetInt("VehicleStatus8", 1);
        }

        // This runs after the first-run block in the same Awake, so the 0 values it writes replace
        // the -1 values just seeded.
        if (unlockAllLevels) //unlock all levels
        {
            for (int i = 1; i <= 30; i++)
            {
                PlayerPrefs.SetInt("LevelRank_" + i, 0);
                PlayerPrefs.SetInt("FirstTimeFlag", 1);
                PlayerPrefs.SetInt("CheckpointLevelRank" + i, 0);
                PlayerPrefs.SetInt("HPLevelRank" + i, 0);
                PlayerPrefs.SetInt("SCLevelRank" + i, 0);
            }
        }

        // This is written on every launch, as -1 when bundles are disabled and 1 otherwise.
        if (!inAppsEnabled)
            PlayerPrefs.SetInt("InAppsStatus", -1);
        else
            PlayerPrefs.SetInt("InAppsStatus", 1);
    }

    void Start()
    {
        // This is skipped when no AdsRemover instance exists.
        if (AdsRemover.agent != null)
        {
            AdsRemover.agent.hideRemoveAdsButton();
            AdsRemover.agent.showRemoveAdsButton();
        }

        if (PlayerPrefs.GetInt("AdsRemoved") == 0)
        {
        }

        PlayerPrefs.SetInt("DisplayShop", 0);

        animateTitle();

        if (SoundBase.Instance != null) print("isPlaying: " + SoundBase.Instance.GetComponent<AudioSource>().isPlaying);

        // The clip is only replaced when nothing is playing, so music already running is not
        // restarted.
        if (SoundBase.Instance != null && !SoundBase.Instance.GetComponent<AudioSource>().isPlaying)  //For Playing new Music
        {
         SoundBase.Instance.GetComponent<AudioSource>().clip = SoundBase.Instance.menuMusic;
            SoundBase.Instance.GetComponent<AudioSource>().loop = true;
            SoundBase.Instance.GetComponent<AudioSource>().Play();
        }
        // If no score has been saved, GetInt yields 0 and the label reads "Best: 0".
        shootingBest.text = "Best: " + PlayerPrefs.GetInt("ShootingBestScore");

    }

    void animateTitle()
    {
        // The title starts at x = 0, then eases to the screen centre over 3.5 seconds. On a
        // 1024-wide screen that centre is x = 512.
        title.transform.position = new Vector2((-Screen.width*0), title.transform.position.y);
        iTween.MoveTo(title.gameObject, iTween.Hash("position",new Vector3(Screen.width/2.0f, title.transform.position.y), "time", 3.5f, "easetype", iTween.EaseType.easeOutExpo));
    }
}
