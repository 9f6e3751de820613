/*
 * Runs the results screen shown after a race ends. Start reads the outcome from GamePlay, sets the
 * heading and records the best rank for the level in PlayerPrefs; a top-three finish also unlocks
 * the next level. Update fades the backdrop in. Ranks 1 to 3 then get the badge and star burst,
 * and any other rank goes straight to the stats. One of four coroutines, chosen by
 * GamePlay.agent.gameType, slides in four stat boxes, counts up each score part with flying coin
 * sprites, and saves totals and best scores. animationFlag carries progress between Update, the
 * coroutines and respondToNextButton, which the Next button calls to advance and finally to load
 * the LevelSelection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RaceCompletedStats : MonoBehaviour {
	/// <summary>
	/// Static handle set in Awake; each newly awakened instance overwrites it, so it points at the
	/// latest results screen.
	/// </summary>
	public static RaceCompletedStats agent;
	public RawImage background;
	public Image background222;
	public Text headingLabel;
	public Text totalCoinsLabel;
	/// <summary>
	/// Large rank badge; Start shrinks it to zero, animateBadge grows it back to badgeActualScale,
	/// and respondToNextButton slides it off to the left.
	/// </summary>
	public Transform badge;
	public Text positionLabel;
	public Text suffixLabel;
	public RawImage smallBadge;
	public Text smallPositionLabel;
	/// <summary>
	/// Icon of the fourth stats box; the COP and PLANE coroutines replace its texture with clock.
	/// </summary>
	public RawImage thirdIcon;
	public Image coinsBar;
	public Image fuelBarBg;
	/// <summary>
	/// Bar in the fourth stats box: fuel for CRIMINAL and TIME, and a seconds bar (sprite
	/// secondsBar, tinted gray) for COP and PLANE.
	/// </summary>
	public Image fuelBar;
	/// <summary>
	/// Used by index 0 to 3 as summary, first score row, coins row and fuel-or-time row; all start
	/// hidden and the stats coroutines reveal them one at a time.
	/// </summary>
	public Transform[] statsBoxes;
	/// <summary>
	/// buttons[0] is the Next button shown after the badge; launchButtons reveals every entry once
	/// the stats finish.
	/// </summary>
	public Transform[] buttons;
	/// <summary>
	/// coinIcons[0] is where flying coins land beside the main score; [1], [2] and [3] are the
	/// spawn points for the three score rows; [4] is where the last coin flies, next to the
	/// total-coins label.
	/// </summary>
	public Transform[] coinIcons;
	public Transform bestStarIcon;
	public Transform starPrefab;
	public Transform coinPrefab;
	/// <summary>
	/// Indexed by rank - 1 for the star tint, so it needs at least three entries.
	/// </summary>
	public Color[] starColors;
	/// <summary>
	/// Text per rank, indexed by rank - 1 in typePositionLabel and animateBadge.
	/// </summary>
	public string[] positionNames;
	/// <summary>
	/// Entries 0 to 2 are read by rank and entry 3 for lost or rank-10 results, so at least four
	/// entries are needed.
	/// </summary>
	public Texture[] positionIcons;
	public Texture clock;
	public Sprite secondsBar;
	/// <summary>
	/// Running total that the stats coroutines count up, shown next to mainScoreMaximum.
	/// </summary>
	public Text mainScore;
	public Text mainScoreMaximum;
	public Text score_1;
	public Text scoreMaximum_1;
	public Text score_2;
	public Text scoreMaximum_2;
	public Text score_3;

	[HideInInspector]
	public int animationFlag;
	/// <summary>
	/// Inspector scale of the badge, saved in Start before the badge is zeroed so animateBadge can
	/// grow it back.
	/// </summary>
	private Vector3 badgeActualScale;
	/// <summary>
	/// Resting position of buttons[0], stored before the button is moved so launchButtons can
	/// return it there after respondToNextButton has slid it away.
	/// </summary>
	private Vector3 nextButtonPosition;
	/// <summary>
	/// Copy of GamePlay.player.rank, raised to at least 1 in Start; every rank - 1 index relies on
	/// that.
	/// </summary>
	private int rank;
	/// <summary>
	/// Score earned this race, built up by a stats coroutine and then added to the stored
	/// TotalCoins.
	/// </summary>
	private int finalScore;
	/// <summary>
	/// Best possible score shown as the denominator; starts at 0 and a stats coroutine adds its
	/// parts.
	/// </summary>
	private int maximumScore;
	private int totalCoins;
	private int dummyFlag;
	/// <summary>
	/// Points for 1st, 2nd and 3rd place, indexed by rank - 1; Start may change the first entry
	/// depending on how the race ended.
	/// </summary>
	private int[] positionScores;
	/// <summary>
	/// Real time at which typePositionLabel last added a character.
	/// </summary>
	private float lastInterval;
	void Awake () {
		// Set in Awake so other scripts can reach this screen before any Start runs.
		agent = this;
	}
	// Use this for initialization
	void Start () {
		// Defaults of 30, 20 and 10; the reached checks below change only the first entry.
		positionScores = new int[3] {
			30,20,10
		};
		// Adds up the stored best coins for levels 1 through 30; a missing key reads as 0.
		for (int i = 1; i <= 30; i++) {
			totalCoins += PlayerPrefs.GetInt("BestCoins_" + i);
		}
		// Shows the stored total from before this race; the end of each stats coroutine refreshes
		// it after saving.
		totalCoinsLabel.text = "" + PlayerPrefs.GetInt("TotalCoins");
		// reached chooses the heading; values other than 2, 3, 4, -4 and -5 keep the label's
		// existing text.
		if (GamePlay.player.reached == 2) { //fuel low 
			headingLabel.text = "FUEL LOW";
		}
		if (GamePlay.player.reached == 3) {
			headingLabel.text = "Knocked-Out";
		}
		if (GamePlay.player.reached == 4) {
			// A reached value of 4 or -4 raises the 1st-place reward from 30 to 50, which also
			// raises maximumScore.
			positionScores[0] = 50;
			headingLabel.text = "Results";
		}
		if (GamePlay.player.reached == -4) {
			positionScores[0] = 50;
			headingLabel.text = "Time up";
		}
		if (GamePlay.player.reached == -5) {
			// For -5 the first entry becomes 5 points per GamePlay.agent.toBeDestroyed, e.g. 6
			// gives 30.
			positionScores[0] = 5 * GamePlay.agent.toBeDestroyed;
			headingLabel.text = "Busted";
		}
		// Everything animated in later starts hidden.
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < statsBoxes.Length; i++) {
			statsBoxes[i].gameObject.SetActive(false);
		}
		bestStarIcon.gameObject.SetActive(false);
		positionLabel.text = string.Empty;
		// The scale must be read before the next line zeroes it, or animateBadge would grow the
		// badge back to nothing.
		badgeActualScale = badge.localScale;
		badge.localScale = new Vector3(0.0f,0.0f,0.0f);
		positionLabel.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
		// Backdrop starts fully transparent; Update raises its alpha and starts the next phase
		// when it reaches 1.
		background.color = new Color(background.color.r, background.color.g, background.color.b, 0.0f);
		animationFlag = 0;
		rank = GamePlay.player.rank;
		// Runs before the clamp below, so the label shows the rank exactly as GamePlay reported
		// it.
		setPositionLabel();

		// Cleared on every result so an earlier race's value doesn't carry over; it is set again
		// below only when this race opens the next level.
		PlayerPrefs.SetInt("FreshLevelUnlocked", 0);
		// Keeps rank at least 1 so the rank - 1 indexes used later stay non-negative.
		if (rank < 1) {
			rank = 1;
		}
		// Only top-three finishes store a rank and can unlock the next level. Each game type uses
		// its own key prefix but the same rule.
		if (rank <= 3) {
			if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL) {
				// Stores the rank when none is stored yet (-1) or when the new one is lower, i.e.
				// better; e.g. stored 3 and new 2 saves 2, while stored 1 and new 2 keeps 1.
				if ((PlayerPrefs.GetInt("LevelRank" + PlayerPrefs.GetInt("SelectedLevel")) == -1) || (PlayerPrefs.GetInt("LevelRank" + PlayerPrefs.GetInt("SelectedLevel")) > rank))
					PlayerPrefs.SetInt("LevelRank" + PlayerPrefs.GetInt("SelectedLevel"), rank);
				// A next-level value of 0, which is also what a missing key reads as, becomes -1
				// and the level number goes into FreshLevelUnlocked; a value already -1 or holding
				// a rank is left alone.
				if (PlayerPrefs.GetInt("LevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1)) == 0) {
					PlayerPrefs.SetInt("LevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1), -1);
					PlayerPrefs.SetInt("FreshLevelUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
				}
				print ("LevelRank" + PlayerPrefs.GetInt("SelectedLevel") + ": " + rank);
			} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) {
				// Same rule as above under the Checkpoint prefix.
				if ((PlayerPrefs.GetInt("CheckpointLevelRank" + PlayerPrefs.GetInt("SelectedLevel")) == -1) || (PlayerPrefs.GetInt("CheckpointLevelRank" + PlayerPrefs.GetInt("SelectedLevel")) > rank))
					PlayerPrefs.SetInt("CheckpointLevelRank" + PlayerPrefs.GetInt("SelectedLevel"), rank);
				if (PlayerPrefs.GetInt("CheckpointLevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1)) == 0) {
					PlayerPrefs.SetInt("CheckpointLevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1), -1);
					PlayerPrefs.SetInt("FreshLevelUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
				}
				print ("CheckpointLevelRank" + PlayerPrefs.GetInt("SelectedLevel") + ": " + rank);
			} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
				// Same rule under the HP prefix.
				if ((PlayerPrefs.GetInt("HPLevelRank" + PlayerPrefs.GetInt("SelectedLevel")) == -1) || (PlayerPrefs.GetInt("HPLevelRank" + PlayerPrefs.GetInt("SelectedLevel")) > rank))
					PlayerPrefs.SetInt("HPLevelRank" + PlayerPrefs.GetInt("SelectedLevel"), rank);
				if (PlayerPrefs.GetInt("HPLevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1)) == 0) {
					PlayerPrefs.SetInt("HPLevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1), -1);
					PlayerPrefs.SetInt("FreshLevelUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
				}
				print ("HPLevelRank" + PlayerPrefs.GetInt("SelectedLevel") + ": " + rank);
			} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
				// Same rule under the SC prefix.
				if ((PlayerPrefs.GetInt("SCLevelRank" + PlayerPrefs.GetInt("SelectedLevel")) == -1) || (PlayerPrefs.GetInt("SCLevelRank" + PlayerPrefs.GetInt("SelectedLevel")) > rank))
					PlayerPrefs.SetInt("SCLevelRank" + PlayerPrefs.GetInt("SelectedLevel"), rank);
				if (PlayerPrefs.GetInt("SCLevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1)) == 0) {
					PlayerPrefs.SetInt("SCLevelRank" + (PlayerPrefs.GetInt("SelectedLevel") + 1), -1);
					PlayerPrefs.SetInt("FreshLevelUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
				}
				print ("SCLevelRank" + PlayerPrefs.GetInt("SelectedLevel") + ": " + rank);
			}
		}
		// Stops whatever SoundBase is playing so the level-complete sound plays alone; the mute
		// flag is cleared before stopping.
		if (SoundBase.Instance != null && SoundBase.Instance.GetComponent<AudioSource>().isPlaying) {
			SoundBase.Instance.GetComponent<AudioSource>().mute = false;
			SoundBase.Instance.GetComponent<AudioSource>().Stop();
		}
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.levelComplete);
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha change per second: 2 gives a half-second fade, and the 0.5 used for COP or PLANE
		// races with reached 4 stretches it to two seconds.
		float alphaSpeed = 2.0f;
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			if (GamePlay.player.reached == 4) {
				alphaSpeed = 0.5f;
			}
		}
		background.color = new Color(background.color.r, background.color.g, background.color.b, background.color.a + Time.deltaTime * alphaSpeed);
		// The second backdrop fades out at the rate the first fades in; neither alpha is clamped.
		background222.color = new Color(background222.color.r, background222.color.g, background222.color.b, background222.color.a - Time.deltaTime * alphaSpeed);
		// The flag check makes this branch run once; afterwards animationFlag is 1 or 2 and only
		// the fades continue.
		if (background.color.a >= 1.0f && animationFlag == 0) {
			animationFlag = 1;
			// Zeroes the vertical input that GamePlay holds.
			GamePlay.agent.inputVertical = 0.0f;
			if (rank <= 3) {
				animateBadge();
			} else {
				// Ranks 4 and up skip the badge and Next step: the state jumps to 2 and the stats
				// coroutine for the game type starts at once.
				animationFlag = 2;
				// Saved here because launchButton, which otherwise stores it, never runs on this
				// path, and launchButtons puts buttons[0] back at this position.
				nextButtonPosition = buttons[0].position;
				if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL) {
					StartCoroutine(launchStats_111());
				} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) {
					StartCoroutine(launchStats_222());
				} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
					StartCoroutine(launchStats_333());
				} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
					StartCoroutine(launchStats_444());
				}
			}
		}
	}
	
	/// <summary>
	/// For CRIMINAL and TIME it shows the number and its English suffix; ranks outside 1 to 3 leave
	/// suffixLabel unchanged. COP and PLANE show a count instead in a 30-point font, centered by
	/// zeroing the anchored x and keeping y.
	/// </summary>
	private void setPositionLabel() {
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) {
			positionLabel.text = "" + rank;
			switch(rank) {
			case 1: suffixLabel.text = "st"; break;
			case 2: suffixLabel.text = "nd"; break;
			case 3: suffixLabel.text = "rd"; break;
			}
		} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			positionLabel.text = "Takedowns: " + GamePlay.agent.opponentsTakenDown;
			positionLabel.fontSize = 30;
			positionLabel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, positionLabel.GetComponent<RectTransform>().anchoredPosition.y);
			suffixLabel.text = string.Empty;
		} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			positionLabel.text = "Smash Count: " + GamePlay.agent.totalDestroyed;
			positionLabel.fontSize = 30;
			positionLabel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, positionLabel.GetComponent<RectTransform>().anchoredPosition.y);
			suffixLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Typewriter effect: each call adds at most one character of positionNames[rank - 1], and only
	/// after 0.15 seconds of real time since the last one, so it has to be called every frame until
	/// the label holds the whole name. Real time keeps it moving even when the time scale is zero;
	/// e.g. a 6-letter name fills in about 0.9 seconds.
	/// </summary>
	private void typePositionLabel() {
		string finalString = positionNames[rank - 1];
		float time = Time.realtimeSinceStartup;
		float interval = 0.15f;
		if (positionLabel.text.Length < finalString.Length && time > lastInterval + interval) {
			lastInterval = time;
			// The next prefix is one character longer than the current text, so this assumes the
			// label already holds a prefix of the name.
			string temp = finalString.Substring(0, positionLabel.text.Length + 1);
			if (positionLabel.text != temp) {
				positionLabel.text = temp;
			}
		}

	}
	
	/// <summary>
	/// Reached from Update for ranks 1 to 3. It sets both badges' art and the small label for the
	/// rank, then starts the star burst and, in parallel, grows the badge and position label from
	/// zero to the saved scale over 2 seconds with an elastic ease.
	/// </summary>
	private void animateBadge() {
		badge.GetComponent<RawImage>().texture = positionIcons[rank - 1];
		smallBadge.texture = positionIcons[rank - 1];
		smallPositionLabel.text = positionNames[rank - 1];
		// COP and PLANE replace the rank name with their own count.
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			smallPositionLabel.text = "Takedowns: " + GamePlay.agent.opponentsTakenDown;
		}
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			smallPositionLabel.text = "Smash count: " + GamePlay.agent.totalDestroyed;
		}
		StartCoroutine(animate2DStars());
		iTween.ScaleTo(badge.gameObject,iTween.Hash("scale",badgeActualScale,"time",2.0f,"easetype",iTween.EaseType.easeOutElastic,"oncomplete",
		               "animate2DStars","oncompleteta",gameObject));
		iTween.ScaleTo(positionLabel.gameObject,iTween.Hash("scale",badgeActualScale,"time",2.0f,"easetype",iTween.EaseType.easeOutElastic,"oncomplete",
		               "animate2DStars","oncompleteta",gameObject));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.animateBadge);
	}

	/// <summary>
	/// Waits 0.1 seconds, spawns 100 star copies at the badge tinted by rank, and tweens each one
	/// over 1 second to a random point within 30 percent of the screen width and height; e.g. on a
	/// 1920-wide screen x shifts by up to 576 pixels. One second later it shows the Next button.
	/// </summary>
	private IEnumerator animate2DStars() {
		yield return new WaitForSeconds(0.10f);
		for (int i = 1; i <= 100; i++) {
			Transform star = Instantiate(starPrefab, badge.position, Quaternion.identity) as Transform;
			star.GetComponent<RawImage>().color = starColors[rank - 1];
			// Parenting to the badge's parent puts the stars in the same hierarchy as the badge.
			star.SetParent(badge.parent);
			Vector3 newPosition = new Vector3(star.position.x + Random.Range(-Screen.width * 0.3f, Screen.width * 0.3f),
			                                  star.position.y + Random.Range(-Screen.height * 0.3f, Screen.height * 0.3f));
			iTween.MoveTo(star.gameObject, iTween.Hash("position", newPosition,
			                                           "time", 1.0f,
			                                           "easetype", iTween.EaseType.easeOutSine));
		}
		yield return new WaitForSeconds(1.0f);
		// Next appears only after the burst has played out.
		launchButton();
	}
	
	/// <summary>
	/// Reveals buttons[0] alone: it saves the resting position, drops the button 300 units and
	/// tweens it back up over 0.5 seconds.
	/// </summary>
	private void launchButton() {
		nextButtonPosition = buttons[0].position;
		for (int i = 0; i < 1; i++) {
			// The drop happens before the tween target is computed, so adding 300 back lands on
			// the original spot.
			buttons[i].position = new Vector3(buttons[i].position.x, buttons[i].position.y - 300, buttons[i].position.z);
			buttons[i].gameObject.SetActive(true);
			iTween.MoveTo(buttons[i].gameObject, iTween.Hash("delay", i * 0.25f,
			                                                 "position", new Vector3(buttons[i].position.x, buttons[i].position.y + 300, buttons[i].position.z),
			                                                 "time", 0.5f,
			                                                 "easetype", iTween.EaseType.easeOutSine));
		}
	}
	
	/// <summary>
	/// Puts buttons[0] back at the saved position, since it may have been slid off-screen, then
	/// raises every button 300 units into place. Each waits 0.25 seconds longer than the one
	/// before, e.g. delays of 0, 0.25 and 0.5 for three buttons.
	/// </summary>
	private void launchButtons() {
		buttons[0].position = nextButtonPosition;
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].position = new Vector3(buttons[i].position.x, buttons[i].position.y - 300, buttons[i].position.z);
			buttons[i].gameObject.SetActive(true);
			iTween.MoveTo(buttons[i].gameObject, iTween.Hash("delay", i * 0.25f,
			                                                 "position", new Vector3(buttons[i].position.x, buttons[i].position.y + 300, buttons[i].position.z),
			                                                 "time", 0.5f,
			                                                 "easetype", iTween.EaseType.easeOutSine));
		}
	}

	/// <summary>
	/// Called by the Next button; what it does depends on animationFlag. In state 1 it slides the
	/// badge, position label and Next button to the left over 1 second, and the end of the badge
	/// tween calls launchStats on this object.
	/// </summary>
	public void respondToNextButton() {
		if (animationFlag == 1) {
			// An x of minus half the screen width is past the left edge in screen-space positions.
			iTween.MoveTo(badge.gameObject, iTween.Hash("position", new Vector3(-Screen.width / 2f, badge.position.y, badge.position.z),
			                                            "time", 1.0f,
			                                            "easetype", iTween.EaseType.easeInBack,
			                                            "oncomplete", "launchStats",
			                                            "oncompletetarget", gameObject));
			iTween.MoveTo(positionLabel.gameObject, iTween.Hash("position", new Vector3(-Screen.width / 2f, positionLabel.transform.position.y, positionLabel.transform.position.z),
			                                            "time", 1.0f,
			                                            "easetype", iTween.EaseType.easeInBack));
			iTween.MoveTo(buttons[0].gameObject, iTween.Hash("position", new Vector3(-Screen.width / 2f, buttons[0].transform.position.y, buttons[0].transform.position.z),
			                                                 "time", 1.0f,
			                                                 "easetype", iTween.EaseType.easeInBack));
			// State 2 makes further presses do nothing until a stats coroutine sets state 3.
			animationFlag = 2;
		} else if (animationFlag == 2) {
			//do nothing; waiting for the animation to run
		} else if (animationFlag == 3){
			// State 3 means the results are saved, so it stops the music, hides the remove-ads
			// button and loads the LevelSelection scene.
			if (SoundBase.Instance != null && SoundBase.Instance.GetComponent<AudioSource>().isPlaying) {
				SoundBase.Instance.GetComponent<AudioSource>().mute = false;
				SoundBase.Instance.GetComponent<AudioSource>().Stop();
			}
			if (AdsRemover.agent != null)
				AdsRemover.agent.hideRemoveAdsButton();
			SceneManager.LoadScene("LevelSelection");
		}
	}
	
	/// <summary>
	/// Starts the stats coroutine that matches the game type; any other type starts none. Called
	/// when the badge tween from respondToNextButton completes.
	/// </summary>
	public void launchStats() {
		if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL) {
			StartCoroutine(launchStats_111());
		} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME) {
			StartCoroutine(launchStats_222());
		} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP) {
			StartCoroutine(launchStats_333());
		} else if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) {
			StartCoroutine(launchStats_444());
		}
	}
	
	/// <summary>
	/// CRIMINAL stats. Four boxes appear in turn, each sliding from 1.5 screen widths to the screen
	/// center in 1 second. It counts up position points, coins and fuel bonus, adding each to
	/// finalScore, then saves totals and the best score, flies a coin to the total, shows the
	/// buttons and sets state 3.
	/// </summary>
	public IEnumerator launchStats_111() {
		
		if (AdsRemover.agent != null) {
			AdsRemover.agent.showRemoveAdsButtonLeft();
			AdsRemover.agent.setMovingTextYPosition(Screen.height * 0.186f);
		}

		// maximumScore = first-place points + 75 percent of the level's coins, truncated, + 5;
		// e.g. a first entry of 50 with 40 coins gives 50 + 30 + 5 = 85.
		maximumScore += positionScores[0];
		maximumScore += (int)(GamePlay.agent.totalCoins * 0.75f);
		maximumScore += 5;
		mainScore.text = "0";
		mainScoreMaximum.text = "/" + maximumScore;
		// Lost races show the fourth icon and the rank, e.g. "5: Race Lost".
		if (rank > 3) {
			smallBadge.texture = positionIcons[3];
			smallPositionLabel.text = rank + ": Race Lost";
		}
		// The box starts off-screen to the right; the tween changes only x and keeps its y and z.
		statsBoxes[0].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[0].position.y, statsBoxes[0].position.z);
		statsBoxes[0].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[0].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[0].position.y, statsBoxes[0].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(0.50f);
		score_1.text = "0";
		scoreMaximum_1.text = "/" + positionScores[0];
		statsBoxes[1].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[1].position.y, statsBoxes[1].position.z);
		statsBoxes[1].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[1].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[1].position.y, statsBoxes[1].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		// Gives the slide of box 1 time to finish before counting starts.
		yield return new WaitForSeconds(1.0f);
		
		// Only ranks 1 to 3 earn position points. The count goes 1, 2, and so on up to the reward,
		// e.g. 20 steps for 2nd place, each with one flying coin and a tick sound 0.01 seconds
		// apart.
		if (rank <= 3) {
			finalScore += positionScores[rank - 1];
			for (int i = 1; i <= positionScores[rank - 1]; i++) {
				score_1.text = "" + i;
				mainScore.text = "" + i;
				Transform coin = Instantiate(coinPrefab, coinIcons[1].position, Quaternion.identity) as Transform;
				coin.SetParent(badge.parent);
				iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
				                                           "time", 0.1f,
				                                           "easetype", iTween.EaseType.easeInSine));
				if (SoundBase.Instance != null)
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
				
				yield return new WaitForSeconds(0.01f);
			}
			// Final values are written after the loop so the labels are correct even when the
			// reward is 0 and the loop doesn't run.
			score_1.text = "" + positionScores[rank - 1];
			mainScore.text = "" + positionScores[rank - 1];
		} else {
			score_1.text = "0";
			mainScore.text = "0";
		}
		score_2.text = "0";
		// The coin row is shown out of the level's total coins from GamePlay.
		scoreMaximum_2.text = "/" + GamePlay.agent.totalCoins;
		coinsBar.fillAmount = 0.0f;
		statsBoxes[2].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[2].position.y, statsBoxes[2].position.z);
		statsBoxes[2].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[2].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[2].position.y, statsBoxes[2].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		// Each collected coin is worth 1 point; finalScore is updated before the loop, which only
		// animates the count.
		finalScore += GamePlay.agent.coinsCollected;
		for (int i = 1; i <= GamePlay.agent.coinsCollected; i++) {
			score_2.text = "" + i;
			if (rank <= 3) {
				// The running total adds the position points already shown, so mainScore carries
				// on from where the first row stopped.
				mainScore.text = "" + (positionScores[rank - 1] + i);
			} else {
				mainScore.text = "" + i;
			}
			// Fill is the share of the level's coins counted so far, e.g. coin 6 of 24 fills 0.25.
			coinsBar.fillAmount = (float)i / (float)GamePlay.agent.totalCoins;
			Transform coin = Instantiate(coinPrefab, coinIcons[2].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.05f);
		}
		coinsBar.fillAmount = (float)GamePlay.agent.coinsCollected / (float)GamePlay.agent.totalCoins;
		score_2.text = "" + GamePlay.agent.coinsCollected;
		mainScore.text = "" + finalScore;
		score_3.text = "0";
		// Fuel is read on a 0 to 100 scale, e.g. 73 fills 0.73.
		fuelBar.fillAmount = GamePlay.agent.fuel / 100f;
		statsBoxes[3].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[3].position.y, statsBoxes[3].position.z);
		statsBoxes[3].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[3].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[3].position.y, statsBoxes[3].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);

		// An interstitial ad is requested before the fuel count unless the AdsRemoved preference
		// is nonzero.
		if (PlayerPrefs.GetInt("AdsRemoved") == 0) {
			JCBridge.LaunchAdInterstitial(); 
		}
		// Fuel bonus is one point per full 10 fuel, truncated, e.g. fuel 73.9 gives 7.
		finalScore += (int)(GamePlay.agent.fuel / 10);
		for (int i = 1; i <= (int)(GamePlay.agent.fuel / 10); i++) {
			score_3.text = "" + i;
			if (rank <= 3) {
				mainScore.text = "" + (positionScores[rank - 1] + GamePlay.agent.coinsCollected + i);
			} else {
				mainScore.text = "" + (GamePlay.agent.coinsCollected + i);
			}
			// Drains the bar as the bonus counts; with 7 steps the fill goes 0.6, 0.5 and on down
			// to 0, each tenth being one step.
			fuelBar.fillAmount = (float)((int)(GamePlay.agent.fuel / 10) - i) / (10.0f);
			Transform coin = Instantiate(coinPrefab, coinIcons[3].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.15f);
		}
		score_3.text = "" + (int)(GamePlay.agent.fuel / 10);
		mainScore.text = "" + finalScore;
		
		// Adds this race's score to the stored coin total, which the label shows after the last
		// coin flies.
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + finalScore);
		// Written every race, whether or not the score improved; all four stats coroutines write
		// this same key for the selected level.
		PlayerPrefs.SetInt("MaximumScore" + PlayerPrefs.GetInt("SelectedLevel"), maximumScore);
		// A score above the stored best (a missing key reads 0) is saved, lights the best star and
		// plays its sound; a tie keeps the stored value.
		if (PlayerPrefs.GetInt("FinalScore" + PlayerPrefs.GetInt("SelectedLevel")) < finalScore) {
			PlayerPrefs.SetInt("FinalScore" + PlayerPrefs.GetInt("SelectedLevel"), finalScore);
			bestStarIcon.gameObject.SetActive(true);
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
		}
		
		yield return new WaitForSeconds(0.25f);
		// One coin flies from the main score to the total label, which then shows the new total; a
		// score of 0 skips both.
		if (finalScore > 0) {
			Transform coin = Instantiate(coinPrefab, coinIcons[0].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[4].position,
			                                           "time", 0.35f,
			                                           "easetype", iTween.EaseType.easeInBack));
			totalCoinsLabel.text = "" + PlayerPrefs.GetInt("TotalCoins");
		}
		
		// Buttons appear before the state changes, and from state 3 a Next press leaves the scene.
		launchButtons();
		animationFlag = 3;
	}

	/// <summary>
	/// TIME stats, with the same steps and scoring as the CRIMINAL coroutine; a knockout message
	/// replaces the lost-race label and CheckpointFinalScore holds the best score.
	/// </summary>
	public IEnumerator launchStats_222() {
		
		if (AdsRemover.agent != null) {
			AdsRemover.agent.showRemoveAdsButtonLeft();
			AdsRemover.agent.setMovingTextYPosition(Screen.height * 0.186f);
		}

		maximumScore += positionScores[0];
		maximumScore += (int)(GamePlay.agent.totalCoins * 0.75f);
		maximumScore += 5;
		mainScore.text = "0";
		mainScoreMaximum.text = "/" + maximumScore;
		// e.g. rank 4 reads "position-4"; rank 1 gets the all-opponents message.
		if (rank > 1) {
			smallPositionLabel.text = "you got knocked-out at\nposition-" + rank;
		} else if (rank == 1) {
			smallPositionLabel.text = "you have knocked-out\nall the opponents";
		}
		statsBoxes[0].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[0].position.y, statsBoxes[0].position.z);
		statsBoxes[0].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[0].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[0].position.y, statsBoxes[0].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(0.50f);
		score_1.text = "0";
		scoreMaximum_1.text = "/" + positionScores[0];
		statsBoxes[1].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[1].position.y, statsBoxes[1].position.z);
		statsBoxes[1].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[1].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[1].position.y, statsBoxes[1].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		// Same position points for 1st to 3rd; higher ranks score 0 in this row.
		if (rank <= 3) {
			finalScore += positionScores[rank - 1];
			for (int i = 1; i <= positionScores[rank - 1]; i++) {
				score_1.text = "" + i;
				mainScore.text = "" + i;
				Transform coin = Instantiate(coinPrefab, coinIcons[1].position, Quaternion.identity) as Transform;
				coin.SetParent(badge.parent);
				iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
				                                           "time", 0.1f,
				                                           "easetype", iTween.EaseType.easeInSine));
				if (SoundBase.Instance != null)
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
				
				yield return new WaitForSeconds(0.01f);
			}
			score_1.text = "" + positionScores[rank - 1];
			mainScore.text = "" + positionScores[rank - 1];
		} else {
			score_1.text = "0";
			mainScore.text = "0";
		}
		score_2.text = "0";
		scoreMaximum_2.text = "/" + GamePlay.agent.totalCoins;
		coinsBar.fillAmount = 0.0f;
		statsBoxes[2].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[2].position.y, statsBoxes[2].position.z);
		statsBoxes[2].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[2].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[2].position.y, statsBoxes[2].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		// One point per collected coin, as in the CRIMINAL coroutine.
		finalScore += GamePlay.agent.coinsCollected;
		for (int i = 1; i <= GamePlay.agent.coinsCollected; i++) {
			score_2.text = "" + i;
			if (rank <= 3) {
				mainScore.text = "" + (positionScores[rank - 1] + i);
			} else {
				mainScore.text = "" + i;
			}
			coinsBar.fillAmount = (float)i / (float)GamePlay.agent.totalCoins;
			Transform coin = Instantiate(coinPrefab, coinIcons[2].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.05f);
		}
		coinsBar.fillAmount = (float)GamePlay.agent.coinsCollected / (float)GamePlay.agent.totalCoins;
		score_2.text = "" + GamePlay.agent.coinsCollected;
		mainScore.text = "" + finalScore;
		score_3.text = "0";
		fuelBar.fillAmount = GamePlay.agent.fuel / 100f;
		statsBoxes[3].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[3].position.y, statsBoxes[3].position.z);
		statsBoxes[3].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[3].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[3].position.y, statsBoxes[3].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);

		if (PlayerPrefs.GetInt("AdsRemoved") == 0) {
			JCBridge.LaunchAdInterstitial(); 
		}
		// Same fuel bonus of one point per full 10 fuel.
		finalScore += (int)(GamePlay.agent.fuel / 10);
		for (int i = 1; i <= (int)(GamePlay.agent.fuel / 10); i++) {
			score_3.text = "" + i;
			if (rank <= 3) {
				mainScore.text = "" + (positionScores[rank - 1] + GamePlay.agent.coinsCollected + i);
			} else {
				mainScore.text = "" + (GamePlay.agent.coinsCollected + i);
			}
			fuelBar.fillAmount = (float)((int)(GamePlay.agent.fuel / 10) - i) / (10.0f);
			Transform coin = Instantiate(coinPrefab, coinIcons[3].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.15f);
		}
		score_3.text = "" + (int)(GamePlay.agent.fuel / 10);
		mainScore.text = "" + finalScore;
		
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + finalScore);
		PlayerPrefs.SetInt("MaximumScore" + PlayerPrefs.GetInt("SelectedLevel"), maximumScore);
		// The best score for this mode is kept per level under CheckpointFinalScore.
		if (PlayerPrefs.GetInt("CheckpointFinalScore" + PlayerPrefs.GetInt("SelectedLevel")) < finalScore) {
			PlayerPrefs.SetInt("CheckpointFinalScore" + PlayerPrefs.GetInt("SelectedLevel"), finalScore);
			bestStarIcon.gameObject.SetActive(true);
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
		}
		
		yield return new WaitForSeconds(0.25f);
		if (finalScore > 0) {
			Transform coin = Instantiate(coinPrefab, coinIcons[0].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[4].position,
			                                           "time", 0.35f,
			                                           "easetype", iTween.EaseType.easeInBack));
			totalCoinsLabel.text = "" + PlayerPrefs.GetInt("TotalCoins");
		}
		
		launchButtons();
		animationFlag = 3;
	}

	/// <summary>
	/// COP stats. Position points become 10 per takedown, and the fourth box turns into a time row
	/// with a clock icon, adding one point per whole second of gameTime. The best score is kept
	/// under HpFinalScore.
	/// </summary>
	public IEnumerator launchStats_333() {
		
		if (AdsRemover.agent != null) {
			AdsRemover.agent.showRemoveAdsButtonLeft();
			AdsRemover.agent.setMovingTextYPosition(Screen.height * 0.186f);
		}

		// maximumScore = positionScores[0] + all of the level's coins + 20; e.g. 30 + 40 + 20 =
		// 90.
		maximumScore += positionScores[0];
		maximumScore += (int)(GamePlay.agent.totalCoins * 1.0f);
		maximumScore += 20;
		mainScore.text = "0";
		mainScoreMaximum.text = "/" + maximumScore;
		smallPositionLabel.text = "Take Downs: " + GamePlay.agent.opponentsTakenDown;
		// Only ranks 10 and 1 change the small badge; any other rank keeps the texture it already
		// has.
		if (rank == 10) {
			smallBadge.GetComponent<RawImage>().texture = positionIcons[3];
		} if (rank == 1) {
			smallBadge.GetComponent<RawImage>().texture = positionIcons[0];
		}
		statsBoxes[0].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[0].position.y, statsBoxes[0].position.z);
		statsBoxes[0].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[0].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[0].position.y, statsBoxes[0].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(0.50f);
		score_1.text = "0";
		scoreMaximum_1.text = "/" + positionScores[0];
		statsBoxes[1].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[1].position.y, statsBoxes[1].position.z);
		statsBoxes[1].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[1].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[1].position.y, statsBoxes[1].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		// e.g. 3 takedowns give 30 points, counted in 30 steps.
		finalScore += (GamePlay.agent.opponentsTakenDown * 10);
		for (int i = 1; i <= (GamePlay.agent.opponentsTakenDown * 10); i++) {
			score_1.text = "" + i;
			mainScore.text = "" + i;
			Transform coin = Instantiate(coinPrefab, coinIcons[1].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));

			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			yield return new WaitForSeconds(0.01f);
		}
		score_1.text = "" + (GamePlay.agent.opponentsTakenDown * 10);
		mainScore.text = "" + (GamePlay.agent.opponentsTakenDown * 10);
		score_2.text = "0";
		scoreMaximum_2.text = "/" + GamePlay.agent.totalCoins;
		coinsBar.fillAmount = 0.0f;
		statsBoxes[2].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[2].position.y, statsBoxes[2].position.z);
		statsBoxes[2].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[2].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[2].position.y, statsBoxes[2].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		finalScore += GamePlay.agent.coinsCollected;
		for (int i = 1; i <= GamePlay.agent.coinsCollected; i++) {
			score_2.text = "" + i;
			// Running total carries on from the takedown points.
			mainScore.text = "" + ((GamePlay.agent.opponentsTakenDown * 10) + i);
			coinsBar.fillAmount = (float)i / (float)GamePlay.agent.totalCoins;
			Transform coin = Instantiate(coinPrefab, coinIcons[2].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.05f);
		}
		coinsBar.fillAmount = (float)GamePlay.agent.coinsCollected / (float)GamePlay.agent.totalCoins;
		score_2.text = "" + GamePlay.agent.coinsCollected;
		mainScore.text = "" + finalScore;
		score_3.text = "0";
		// The time bar is measured against 180 seconds, e.g. 90 seconds fills 0.5.
		fuelBar.fillAmount = GamePlay.agent.gameTime / 180f;
		// The fuel row's icon, sprite and tint are swapped so the row shows time.
		thirdIcon.texture = clock;
		fuelBar.sprite = secondsBar;
		fuelBar.color = Color.gray;
		statsBoxes[3].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[3].position.y, statsBoxes[3].position.z);
		statsBoxes[3].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[3].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[3].position.y, statsBoxes[3].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);

		if (PlayerPrefs.GetInt("AdsRemoved") == 0) {
			JCBridge.LaunchAdInterstitial(); 
		}
		// One point per whole second, truncated, e.g. 62.8 gives 62 points in 62 steps 0.02
		// seconds apart; the bar drops by 1/180 each step.
		finalScore += (int)GamePlay.agent.gameTime;
		for (int i = 1; i <= (int)GamePlay.agent.gameTime; i++) {
			score_3.text = "" + i;
			mainScore.text = "" + ((GamePlay.agent.opponentsTakenDown * 10) + GamePlay.agent.coinsCollected + i);
			fuelBar.fillAmount = (float)((int)GamePlay.agent.gameTime - i) / 180f;
			Transform coin = Instantiate(coinPrefab, coinIcons[3].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.02f);
		}
		score_3.text = "" + (int)GamePlay.agent.gameTime;
		mainScore.text = "" + finalScore;
		
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + finalScore);
		PlayerPrefs.SetInt("MaximumScore" + PlayerPrefs.GetInt("SelectedLevel"), maximumScore);
		// The best score for this mode is kept per level under HpFinalScore.
		if (PlayerPrefs.GetInt("HpFinalScore" + PlayerPrefs.GetInt("SelectedLevel")) < finalScore) {
			PlayerPrefs.SetInt("HpFinalScore" + PlayerPrefs.GetInt("SelectedLevel"), finalScore);
			bestStarIcon.gameObject.SetActive(true);
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
		}
		
		yield return new WaitForSeconds(0.25f);
		if (finalScore > 0) {
			Transform coin = Instantiate(coinPrefab, coinIcons[0].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[4].position,
			                                           "time", 0.35f,
			                                           "easetype", iTween.EaseType.easeInBack));
			totalCoinsLabel.text = "" + PlayerPrefs.GetInt("TotalCoins");
		}
		
		launchButtons();
		animationFlag = 3;
	}

	/// <summary>
	/// PLANE stats, the same as the COP coroutine except that the first row pays 5 points per
	/// totalDestroyed, the label reads "Smash Count" and ScFinalScore holds the best score.
	/// </summary>
	public IEnumerator launchStats_444() {
		
		if (AdsRemover.agent != null) {
			AdsRemover.agent.showRemoveAdsButtonLeft();
			AdsRemover.agent.setMovingTextYPosition(Screen.height * 0.186f);
		}

		// Same maximum formula as COP: first-place points + all coins + 20.
		maximumScore += positionScores[0];
		maximumScore += (int)(GamePlay.agent.totalCoins * 1.0f);
		maximumScore += 20;
		mainScore.text = "0";
		mainScoreMaximum.text = "/" + maximumScore;
		smallPositionLabel.text = "Smash Count: " + GamePlay.agent.totalDestroyed;
		if (rank == 10) {
			smallBadge.GetComponent<RawImage>().texture = positionIcons[3];
		} if (rank == 1) {
			smallBadge.GetComponent<RawImage>().texture = positionIcons[0];
		}
		statsBoxes[0].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[0].position.y, statsBoxes[0].position.z);
		statsBoxes[0].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[0].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[0].position.y, statsBoxes[0].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(0.50f);
		score_1.text = "0";
		scoreMaximum_1.text = "/" + positionScores[0];
		statsBoxes[1].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[1].position.y, statsBoxes[1].position.z);
		statsBoxes[1].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[1].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[1].position.y, statsBoxes[1].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		// e.g. 8 destroyed gives 40 points.
		finalScore += (GamePlay.agent.totalDestroyed * 5);
		for (int i = 1; i <= (GamePlay.agent.totalDestroyed * 5); i++) {
			score_1.text = "" + i;
			mainScore.text = "" + i;
			Transform coin = Instantiate(coinPrefab, coinIcons[1].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			yield return new WaitForSeconds(0.01f);
		}
		score_1.text = "" + (GamePlay.agent.totalDestroyed * 5);
		mainScore.text = "" + (GamePlay.agent.totalDestroyed * 5);
		score_2.text = "0";
		scoreMaximum_2.text = "/" + GamePlay.agent.totalCoins;
		coinsBar.fillAmount = 0.0f;
		statsBoxes[2].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[2].position.y, statsBoxes[2].position.z);
		statsBoxes[2].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[2].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[2].position.y, statsBoxes[2].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);
		
		yield return new WaitForSeconds(1.0f);
		
		finalScore += GamePlay.agent.coinsCollected;
		for (int i = 1; i <= GamePlay.agent.coinsCollected; i++) {
			score_2.text = "" + i;
			mainScore.text = "" + ((GamePlay.agent.totalDestroyed * 5) + i);
			coinsBar.fillAmount = (float)i / (float)GamePlay.agent.totalCoins;
			Transform coin = Instantiate(coinPrefab, coinIcons[2].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.05f);
		}
		coinsBar.fillAmount = (float)GamePlay.agent.coinsCollected / (float)GamePlay.agent.totalCoins;
		score_2.text = "" + GamePlay.agent.coinsCollected;
		mainScore.text = "" + finalScore;
		score_3.text = "0";
		fuelBar.fillAmount = GamePlay.agent.gameTime / 180f;
		thirdIcon.texture = clock;
		fuelBar.sprite = secondsBar;
		fuelBar.color = Color.gray;
		statsBoxes[3].position = new Vector3(Screen.width * 1.5f + 0, statsBoxes[3].position.y, statsBoxes[3].position.z);
		statsBoxes[3].gameObject.SetActive(true);
		iTween.MoveTo(statsBoxes[3].gameObject, iTween.Hash("position", new Vector3(Screen.width / 2f, statsBoxes[3].position.y, statsBoxes[3].position.z),
		                                                    "time", 1.0f,
		                                                    "easetype", iTween.EaseType.easeOutBack));
		if (SoundBase.Instance != null)
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.whooshSound);

		yield return new WaitForSeconds(1.0f);

		if (PlayerPrefs.GetInt("AdsRemoved") == 0) {
			JCBridge.LaunchAdInterstitial(); 
		}

		// Same time bonus of one point per whole second.
		finalScore += (int)GamePlay.agent.gameTime;
		for (int i = 1; i <= (int)GamePlay.agent.gameTime; i++) {
			score_3.text = "" + i;
			mainScore.text = "" + ((GamePlay.agent.totalDestroyed * 5) + GamePlay.agent.coinsCollected + i);
			fuelBar.fillAmount = (float)((int)GamePlay.agent.gameTime - i) / 180f;
			Transform coin = Instantiate(coinPrefab, coinIcons[3].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[0].position,
			                                           "time", 0.1f,
			                                           "easetype", iTween.EaseType.easeInSine));
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
			
			yield return new WaitForSeconds(0.02f);
		}
		score_3.text = "" + (int)GamePlay.agent.gameTime;
		mainScore.text = "" + finalScore;
		
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + finalScore);
		PlayerPrefs.SetInt("MaximumScore" + PlayerPrefs.GetInt("SelectedLevel"), maximumScore);
		// The best score for this mode is kept per level under ScFinalScore.
		if (PlayerPrefs.GetInt("ScFinalScore" + PlayerPrefs.GetInt("SelectedLevel")) < finalScore) {
			PlayerPrefs.SetInt("ScFinalScore" + PlayerPrefs.GetInt("SelectedLevel"), finalScore);
			bestStarIcon.gameObject.SetActive(true);
			if (SoundBase.Instance != null)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
		}
		
		yield return new WaitForSeconds(0.25f);
		if (finalScore > 0) {
			Transform coin = Instantiate(coinPrefab, coinIcons[0].position, Quaternion.identity) as Transform;
			coin.SetParent(badge.parent);
			iTween.MoveTo(coin.gameObject, iTween.Hash("position", coinIcons[4].position,
			                                           "time", 0.35f,
			                                           "easetype", iTween.EaseType.easeInBack));
			totalCoinsLabel.text = "" + PlayerPrefs.GetInt("TotalCoins");
		}
		
		launchButtons();
		animationFlag = 3;
	}
}
