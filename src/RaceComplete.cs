/*
 * Shows the end-of-race results screen and records level progress from the finished race. Awake
 * registers the instance and a reward-video callback, and Start lays out the panels for the stored
 * game type. Start then reads the player's rank from GamePlay and picks the win or disqualified
 * path. On a win it saves the rank and best time under per-mode PlayerPrefs keys and unlocks the
 * next level. Update pulses the player's rank strip, and the button handlers load a scene or
 * request a reward video whose callback repeats the win path.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceComplete : MonoBehaviour
{

    public Transform loading, tapToContinue, nextLevel;

    /// <summary>
    /// Badge and strip arrays are indexed by rank minus one, so badgeImages needs entries for ranks
    /// 1 to 3 and imgStrips one per listed position.
    /// </summary>
    public RawImage rwBadge;
    public Texture[] badgeImages;

    public Text levelLabel, headerLabel, positionLabel, timeLabel, bestTimeLabel;
    public Transform rightContent, shootingContent;
    public Transform congratsAlert;

    public Image[] imgStrips;

    public RawImage[] rwFlags;
    public Texture[] flagImages;

    public Text[] playerNameLabels, timeLabels;

    /// <summary>
    /// Static handle to the most recently awakened instance, set in Awake.
    /// </summary>
    public static RaceComplete agent;
    /// <summary>
    /// playerRank is 1-based. fadeFlag picks the colour the highlighted strip is heading to: 0 for
    /// the lighter tint, 1 for dark grey.
    /// </summary>
    private int playerRank, fadeFlag = 0;

    public Transform watchVideoButton;

    void Awake()
    {
        agent = this;
        // The handler is static, so OnDestroy removes this subscription to keep it from calling a
        // destroyed screen.
        GoogleMobileAdsHandler.OnRewardVideoClosed += OnRewarded;

        //make the flag true so that in lvl selected for SC part is visible
        if (PlayerPrefs.GetInt("PlaySmashAndCrash") == 1)
        {
            PlayerPrefs.SetInt("SmashAndCrashUnlockFlag", 1);
        }
    }


    // Use this for initialization
    void Start()
    {        
        GamePlay.agent.HapticFeedBack(iOSHapticFeedback.iOSFeedbackType.Success);
        print("******Lvl Completed " + LevelSelection.levelName);
        loading.gameObject.SetActive(false);

        levelLabel.text = "Level " + PlayerPrefs.GetInt("SelectedLevel");

        if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.CRIMINAL)
        {
            shootingContent.gameObject.SetActive(false);
            // Fills all 16 result rows in finishing order. The local player's row takes the flag
            // chosen in SelectedFlag (stored 1-based), and other rows take the position of their
            // name in Monitor.playerNames.
            for (int i = 0; i < 16; i++)
            {


                int index = 0;
                if (RankPalletsManager.agent.namesAsPerPositions[i].CompareTo(GamePlay.player.name) == 0)
                {
                    index = PlayerPrefs.GetInt("SelectedFlag") - 1;
                }
                else
                {
                    index = Monitor.playerNames.IndexOf(RankPalletsManager.agent.namesAsPerPositions[i]);

                }
                playerNameLabels[i].text = RankPalletsManager.agent.namesAsPerPositions[i];
                // The modulo keeps a non-negative index inside the 16 flag textures; for example,
                // index 17 shows flag 1.
                rwFlags[i].texture = flagImages[index % 16];
            }
        }
        else if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.OUTRUN)
        {
            imgStrips[0].transform.parent.gameObject.SetActive(false);
            rightContent.gameObject.SetActive(false);
            positionLabel.transform.parent.gameObject.SetActive(false);
            timeLabel.transform.parent.gameObject.SetActive(false);
            shootingContent.gameObject.SetActive(true);

            //unlock smash and crash feature
            if (PlayerPrefs.GetInt("SmashAndCrashUnlockFlag") == 0 && GamePlay.agent.shootingScore >= 20)
            {
                PlayerPrefs.SetInt("SmashAndCrashUnlockFlag", 1);
                congratsAlert.gameObject.SetActive(true);
            }

            // Centres the badge on screen at 1.5 scale, because the rank panels beside it are
            // hidden in this mode.
            rwBadge.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, rwBadge.transform.position.z);
            rwBadge.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        }
        else
        {
            imgStrips[0].transform.parent.gameObject.SetActive(false);
            rightContent.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, rightContent.position.z);
            shootingContent.gameObject.SetActive(false);
            positionLabel.transform.parent.gameObject.SetActive(false);
            timeLabel.transform.parent.gameObject.SetActive(false);

            rwBadge.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, rwBadge.transform.position.z);
            rwBadge.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }



        playerRank = GamePlay.player.rank;

        // When reached is 2, the player is placed last (16) and their row in the time column shows
        // "Fuel Low!" instead of a time.
        if (GamePlay.player.reached == 2)
        {
            playerRank = 16;
            setTimeLabel(playerRank, 0);
        }

        int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");



        // Ranks 1 to 3 count as a win, and higher ranks take the disqualified branch.
        if (playerRank <= 3)
        {
            watchVideoButton.gameObject.SetActive(false);
            tapToContinue.gameObject.SetActive(false);
            nextLevel.gameObject.SetActive(true);

            // Rank 1 shows badgeImages[0], rank 3 shows badgeImages[2].
            rwBadge.texture = badgeImages[playerRank - 1];
            headerLabel.text = "You Won!";
            if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.CRIMINAL)
            {
                // Each game type keeps its own key prefix. A stored 0 means the level is unlocked
                // but has no rank, and -1 means the next level is still locked.
                int lastRank = PlayerPrefs.GetInt("LevelRank_" + selectedLevel);
                int nextRank = PlayerPrefs.GetInt("LevelRank_" + (selectedLevel + 1));
                // Keeps the best rank, where a lower number is better. For example, a stored 2
                // with a new rank 1 is overwritten with 1, but a new rank 3 leaves it at 2.
                if (lastRank == 0 || lastRank > playerRank)
                {
                    PlayerPrefs.SetInt("LevelRank_" + selectedLevel, playerRank);
                }
                // Unlocking writes 0 to the next level's key and records that level in
                // FreshLevelUnlocked.
                if (nextRank == -1)
                {
                    PlayerPrefs.SetInt("LevelRank_" + (selectedLevel + 1), 0);
                    PlayerPrefs.SetInt("FreshLevelUnlocked", selectedLevel + 1);
                }

                // A stored best time of 0 is read as no time yet, so any finish replaces it. The
                // best time is saved only in this game type.
                if (GamePlay.player.timeTaken < PlayerPrefs.GetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel")) || PlayerPrefs.GetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel")) == 0)
                {
                    PlayerPrefs.SetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel"), GamePlay.player.timeTaken);
                    bestTimeLabel.color = new Color(0, 0.5019608f, 0.1254902f);
                }
            }
            else if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.COP)
            {
                int lastRank = PlayerPrefs.GetInt("HPLevelRank" + selectedLevel);
                int nextRank = PlayerPrefs.GetInt("HPLevelRank" + (selectedLevel + 1));
                print("HPLevelRank " + nextRank);
                if (lastRank == 0 || lastRank > playerRank)
                {
                    PlayerPrefs.SetInt("HPLevelRank" + selectedLevel, playerRank);
                }
                if (nextRank == -1)
                {
                    PlayerPrefs.SetInt("HPLevelRank" + (selectedLevel + 1), 0);
                    PlayerPrefs.SetInt("FreshLevelUnlocked", selectedLevel + 1);
                    print("Smahsssss");
                }
            }
            else if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.PLANE)
            {
                int lastRank = PlayerPrefs.GetInt("SCLevelRank" + selectedLevel);
                int nextRank = PlayerPrefs.GetInt("SCLevelRank" + (selectedLevel + 1));
                print("Smahsssss " + nextRank);
                if (lastRank == 0 || lastRank > playerRank)
                {
                    PlayerPrefs.SetInt("SCLevelRank" + selectedLevel, playerRank);
                }
                if (nextRank == -1)
                {
                    PlayerPrefs.SetInt("SCLevelRank" + (selectedLevel + 1), 0);
                    PlayerPrefs.SetInt("FreshLevelUnlocked", selectedLevel + 1);
                    print("Smahsssss");
                }
            }
        }
        else
        {

            tapToContinue.gameObject.SetActive(true);
            nextLevel.gameObject.SetActive(false);
            rwBadge.transform.GetChild(0).gameObject.SetActive(false);

            // The disqualified path reads the next level's lock state through
            // LevelSelection.gameTypeLevelName rather than the fixed per-mode prefixes used above.
            int nextRank = PlayerPrefs.GetInt(LevelSelection.gameTypeLevelName + (selectedLevel + 1));
            print("Next " + selectedLevel + LevelSelection.gameTypeLevelName + nextRank);

            //if next level is not unloacked then show watch ad to unlock
            if (nextRank == -1)
            {
                // The unlock-by-video offer appears only when the next level is locked and a
                // reward video is already loaded.
                watchVideoButton.gameObject.SetActive(GoogleMobileAdsHandler.instance.rewardBasedVideo.IsLoaded());
            }
            else
            {
                watchVideoButton.gameObject.SetActive(false);
            }

            headerLabel.text = "Disqualified!";
        }

        // Shows the rank over the field size. For example, rank 3 with 7 opponents reads "3/8".
        positionLabel.text = string.Empty + playerRank + "/" + (GamePlay.agent.totalOpponents + 1);
        timeLabel.text = "Time- " + GamePlay.agent.getTimeString(GamePlay.player.timeTaken);
        bestTimeLabel.text = "Best Time- " + GamePlay.agent.getTimeString(PlayerPrefs.GetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel")));



        // Gives the player's strip its starting grey; Update then animates it from this colour.
        imgStrips[playerRank - 1].color = new Color(70.0f / 255.0f, 70.0f / 255.0f, 70.0f / 255.0f);


        // The interstitial is skipped once AdsRemoved is set to anything other than 0.
        if(PlayerPrefs.GetInt("AdsRemoved") == 0)
            JCBridge.LaunchAdInterstitial();

		//this is to stop the Music at gameplay
        if (SoundBase.Instance != null) {        
            if (SoundBase.Instance.GetComponent<AudioSource> ().isPlaying) {
                SoundBase.Instance.GetComponent<AudioSource>().mute = false;
                SoundBase.Instance.GetComponent<AudioSource> ().Stop ();
            }
        }

		if(SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.levelComplete);

    }


    // Update is called once per frame
    void Update()
    {
        if (fadeFlag == 0)
        {

            // Lerp with a per-frame factor of deltaTime*5 only approaches its target, so each
            // phase flips when the red channel is within 1/255 of the target. Because the start
            // grey of 70/255 is already above 49/255, the first frame flips straight to fadeFlag
            // 1.
            imgStrips[playerRank - 1].color = Color.Lerp(imgStrips[playerRank - 1].color, new Color(50.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f), Time.deltaTime * 5);
            if (imgStrips[playerRank - 1].color.r >= 49.0f / 255.0f)
            {
                fadeFlag = 1;
            }
        }
        // This is a separate if rather than else-if, so a flip made just above lets the darkening
        // step run in the same frame.
        if (fadeFlag == 1)
        {
            imgStrips[playerRank - 1].color = Color.Lerp(imgStrips[playerRank - 1].color, new Color(25.0f / 255.0f, 25.0f / 255.0f, 25.0f / 255.0f), Time.deltaTime * 5);
            if (imgStrips[playerRank - 1].color.r <= 26.0f / 255.0f)
            {
                fadeFlag = 0;
            }
        }
    }

    /// <summary>
    /// rank is 1-based. For the out-of-fuel player's own row, the formatted time is overwritten
    /// with "Fuel Low!".
    /// </summary>
    public void setTimeLabel(int rank, float time)
    {
        timeLabels[rank - 1].text = GamePlay.agent.getTimeString(time);
        if (GamePlay.player.reached == 2 && rank == playerRank)
        {
            timeLabels[rank - 1].text = "Fuel Low!";
        }
    }


    /// <summary>
    /// Shows the loading overlay first, then loads MainMenu for OUTRUN and LevelSelection for every
    /// other mode.
    /// </summary>
    public void GoToLevels()
    {
        displayLoading();
        if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
        {
            Application.LoadLevel("MainMenu");
        }
        else
        {
            Application.LoadLevel("LevelSelection");
        }

		//this is for playing Music at Levels
		if (SoundBase.Instance != null) {
			// Start stopped the race music, so the menu music is started again here.
			if (!SoundBase.Instance.GetComponent<AudioSource> ().isPlaying) {				
				// Menu music is restarted only when the source is silent, so a track that is
				// already playing is left alone.
				SoundBase.Instance.GetComponent<AudioSource> ().Stop ();
				SoundBase.Instance.GetComponent<AudioSource> ().mute = false;
                SoundBase.Instance.GetComponent<AudioSource> ().clip = SoundBase.Instance.menuMusic;
                SoundBase.Instance.GetComponent<AudioSource> ().loop = true;
                SoundBase.Instance.GetComponent<AudioSource> ().Play ();
			}
		}

    }

    /// <summary>
    /// Reloads the GamePlay scene to replay the level behind the loading overlay.
    /// </summary>
    public void Restart()
    {
        displayLoading();
        Application.LoadLevel("GamePlay");
    }

    public void displayLoading()
    {
        loading.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hands the request to JCBridge through static fields, with the next level as requestNumber
    /// and this transform as the target. These must be set before LaunchRewardVideoAd is called.
    /// </summary>
    public void WatchVideoAd()
    {
        int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");
        print("WV_UN_" + selectedLevel);

        JCBridge.requestType = 1;
        JCBridge.requestNumber = selectedLevel + 1;
        JCBridge.requestedObjRef = this.transform;
        JCBridge.LaunchRewardVideoAd();
    }


    /// <summary>
    /// Runs on every reward video close, but acts only when the status reads Rewarded.
    /// </summary>
    public void OnRewarded()
    {
        print(".....OnRewarded OnRewarded lvl");
        if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Rewarded)
        {
            print(".....Unlock Next lvl");
            // A rewarded video counts as a third-place win, so a stored rank is replaced only if
            // it is empty or worse than 3, and the next level unlocks the same way as a real win.
            playerRank = 3;
            watchVideoButton.gameObject.SetActive(false);
            int selectedLevel = PlayerPrefs.GetInt("SelectedLevel");

            watchVideoButton.gameObject.SetActive(false);
            tapToContinue.gameObject.SetActive(false);
            nextLevel.gameObject.SetActive(true);

            rwBadge.texture = badgeImages[playerRank - 1];
            headerLabel.text = "You Won!";
            if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.CRIMINAL)
            {
                int lastRank = PlayerPrefs.GetInt("LevelRank_" + selectedLevel);
                int nextRank = PlayerPrefs.GetInt("LevelRank_" + (selectedLevel + 1));
                if (lastRank == 0 || lastRank > playerRank)
                {
                    PlayerPrefs.SetInt("LevelRank_" + selectedLevel, playerRank);
                }
                if (nextRank == -1)
                {
                    PlayerPrefs.SetInt("LevelRank_" + (selectedLevel + 1), 0);
                    PlayerPrefs.SetInt("FreshLevelUnlocked", selectedLevel + 1);
                }

                // Only a run that finished its laps has a time; one out of fuel or knocked out keeps
                // the stored best time.
                if (GamePlay.player.reached == 1 && (GamePlay.player.timeTaken < PlayerPrefs.GetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel")) || PlayerPrefs.GetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel")) == 0))
                {
                    PlayerPrefs.SetFloat("BestTime_" + PlayerPrefs.GetInt("SelectedLevel"), GamePlay.player.timeTaken);
                    bestTimeLabel.color = new Color(0, 0.5019608f, 0.1254902f);
                }
            }
            else if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.COP)
            {
                int lastRank = PlayerPrefs.GetInt("HPLevelRank" + selectedLevel);
                int nextRank = PlayerPrefs.GetInt("HPLevelRank" + (selectedLevel + 1));
                print("HPLevelRank " + nextRank);
                if (lastRank == 0 || lastRank > playerRank)
                {
                    PlayerPrefs.SetInt("HPLevelRank" + selectedLevel, playerRank);
                }
                if (nextRank == -1)
                {
                    PlayerPrefs.SetInt("HPLevelRank" + (selectedLevel + 1), 0);
                    PlayerPrefs.SetInt("FreshLevelUnlocked", selectedLevel + 1);
                    print("Smahsssss");
                }
            }
            else if (PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.PLANE)
            {
                int lastRank = PlayerPrefs.GetInt("SCLevelRank" + selectedLevel);
                int nextRank = PlayerPrefs.GetInt("SCLevelRank" + (selectedLevel + 1));
                print("Smahsssss " + nextRank);
                if (lastRank == 0 || lastRank > playerRank)
                {
                    PlayerPrefs.SetInt("SCLevelRank" + selectedLevel, playerRank);
                }
                if (nextRank == -1)
                {
                    PlayerPrefs.SetInt("SCLevelRank" + (selectedLevel + 1), 0);
                    PlayerPrefs.SetInt("FreshLevelUnlocked", selectedLevel + 1);
                    print("Smahsssss");
                }
            }
            // Leaves the results screen right after saving, so the updated labels are only visible
            // until the scene load.
            GoToLevels();
        }
    }

    /// <summary>
    /// Unsubscribing here matches the subscription made in Awake.
    /// </summary>
    void OnDestroy()
    {
        GoogleMobileAdsHandler.OnRewardVideoClosed -= OnRewarded;
    }    
}
