/*
 * Drives one level-select button from saved PlayerPrefs progress for the game mode stored in the
 * GameType key. OnStart draws the level in one of three ways: as locked; as open with badges, a
 * score and an optional full-score star; or, for the level just before the one named by
 * FreshLevelUnlocked, by starting animateLevelBadgesAndUnlockLevel, which ends by calling
 * LevelsManager.agent.scrollToNextLevel. unlockLevel redraws a button as open.
 * LevelsManager.agent.animationFlag is shared: the animation sets it to 1, unlockLevel sets it to
 * 0, and OnUpdate keeps each button disabled while it, or JCBridge.purchaseFlag, is 1. A click on
 * an open level stores SelectedLevel and loads VehicleSelection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Overrides ButtonListener's OnStart, OnUpdate, OnButtonDown and OnButtonClicked. Each method
/// repeats one block per game type, and the blocks differ only in three things: the rank key prefix
/// (LevelRank, CheckpointLevelRank, HPLevelRank, SCLevelRank), the final-score key (FinalScore,
/// CheckpointFinalScore, HpFinalScore, ScFinalScore) and the border colour index 0 to 3. A change
/// to one block usually has to be repeated in all four.
/// </summary>
public class ButtonResponderLevels : ButtonListener
{
	/// <summary>
	/// Level number of this button, appended to every per-level key, so 3 reads LevelRank3,
	/// FinalScore3 and MaximumScore3. It is also the label text and the value saved as
	/// SelectedLevel on click; level 1 is the one seeded as open.
	/// </summary>
	public int buttonNumber;
	/// <summary>
	/// The locked path sets this texture to LevelsManager.agent.lockTexture; this class assigns it
	/// no other texture.
	/// </summary>
	public RawImage mapIcon;
	/// <summary>
	/// Locked levels get no texture and LevelsManager.agent.mapBgColor. Open levels get
	/// mapBgTexture tinted opaque white, so the texture shows with its own colours.
	/// </summary>
	public RawImage mapBg;
	
	/// <summary>
	/// Three badge images indexed 0 to 2; the code addresses exactly these indices, so the array
	/// needs at least three entries. Rank 1 fills all three from badgeTextures, rank 2 the first
	/// two, rank 3 only the first.
	/// </summary>
	public RawImage[] badgeIcons;
	
	/// <summary>
	/// Hidden in the locked state; unlockLevel is the only place in this class that shows it again.
	/// </summary>
	public Transform scoreLabelSet;
	/// <summary>
	/// Made visible only in the locked state and hidden by every open path and by the animation.
	/// </summary>
	public Transform levelLockedSet;
	/// <summary>
	/// Receives buttonNumber as plain digits in every game type.
	/// </summary>
	public Text levelNumberLabel;
	
	/// <summary>
	/// Shows the final score over the maximum, e.g. 7/10, or just 0 when MaximumScore is 0 or
	/// missing.
	/// </summary>
	public Text scoreLabel;
	/// <summary>
	/// Shown only when the stored final score is at least a positive MaximumScore, e.g. 10/10 or
	/// 12/10, never 0/0.
	/// </summary>
	public Transform fullScoreStar;
	
	/// <summary>
	/// Builds the button's look from saved progress for the current GameType. If GameType matches
	/// none of the four values, nothing runs here and the prefab's own state stays. A rank of 0
	/// means locked; any other value means open.
	/// </summary>
	public override void OnStart()
	{    
		if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
		{
			// The first game type uses border colour 0 and the others use 1, 2 and 3, so
			// borderColors needs four entries.
			gameObject.GetComponent<Outline>().effectColor = LevelsManager.agent.borderColors[0];
			// A missing key reads as 0, which means locked, so level 1 is seeded with -1 on first
			// run to keep it open. -1 is non-zero but matches none of ranks 1 to 3, so level 1
			// shows its badge images with whatever textures they already have until a rank is
			// saved.
			if(PlayerPrefs.GetInt("LevelRank"+1) == 0)
			{
				PlayerPrefs.SetInt("LevelRank"+1,-1);			
			}
			levelNumberLabel.text = ""+buttonNumber;
			// Locked look when the rank is 0, or when this is the level named by
			// FreshLevelUnlocked. For example, FreshLevelUnlocked 5 makes button 5 look locked
			// even if LevelRank5 is already non-zero, and it stays drawn that way until
			// unlockLevel redraws it. A value of 0 means no level is fresh.
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 0 || ((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (PlayerPrefs.GetInt("FreshLevelUnlocked") == buttonNumber)))
			{
				levelLockedSet.gameObject.SetActive(true);
				scoreLabelSet.gameObject.SetActive(false);
				fullScoreStar.gameObject.SetActive(false);
				badgeIcons[0].gameObject.SetActive(false);
				badgeIcons[1].gameObject.SetActive(false);
				badgeIcons[2].gameObject.SetActive(false);
				// The preview is replaced by the lock texture and the background loses its texture
				// in favour of a flat colour.
				mapIcon.texture = LevelsManager.agent.lockTexture;
				mapBg.texture = null;
				mapBg.color = LevelsManager.agent.mapBgColor;
				
			}
			else if( PlayerPrefs.GetInt("LevelRank"+buttonNumber) != 0 )
			{
				// Set to 1 only for the level just before FreshLevelUnlocked, e.g. button 4 when
				// the key is 5; that button animates instead of being drawn at once.
				int flag = 0;
				// Open levels get the map background texture; opaque white leaves the texture's
				// colours untouched.
				mapBg.texture = LevelsManager.agent.mapBgTexture;
				mapBg.color = new Color(1f,1f,1f,1f);
				
		   
				if((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (buttonNumber == PlayerPrefs.GetInt("FreshLevelUnlocked")-1))
				{
					flag = 1;
				}
		   
				// Static path that shows everything at once. scoreLabelSet is not touched here, so
				// it keeps the active state the prefab gives it.
				if(flag == 0)
				{
					levelLockedSet.gameObject.SetActive(false);	
					badgeIcons[0].gameObject.SetActive(true);
					badgeIcons[1].gameObject.SetActive(true);
					badgeIcons[2].gameObject.SetActive(true);
				   
					// A positive MaximumScore gives "final/maximum": FinalScore 7 and MaximumScore
					// 10 show 7/10, while zero or a missing key shows 0. MaximumScore has no
					// game-type prefix, so all four modes share one maximum per level number.
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
					{
						scoreLabel.text =""+PlayerPrefs.GetInt("FinalScore"+buttonNumber)+"/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);
					}
					else
					{
						scoreLabel.text = "0";
					}
				
					// The positivity test keeps a 0/0 level from earning the star; reaching or
					// passing the maximum is enough.
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 &&  PlayerPrefs.GetInt("FinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
					{
						fullScoreStar.gameObject.SetActive(true);
					}
					else
					{
						fullScoreStar.gameObject.SetActive(false);
					}
				
		    
				    
					// Rank 1 fills three badges, 2 fills two and 3 fills one, so a lower rank
					// number means more badges. Icons not filled stay active with their current
					// textures.
					if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 1)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
						badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
					}
				    
					if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 2)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
					}
				    
					if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 3)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
					}
				}
				else
				{
					// Runs as a coroutine so OnStart returns at once; the coroutine raises
					// animationFlag, so buttons stay disabled until unlockLevel lowers it.
					StartCoroutine( animateLevelBadgesAndUnlockLevel() );
				}
			}
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
		{
			// Same flow as the first game type, using CheckpointLevelRank, CheckpointFinalScore
			// and border colour 1.
			gameObject.GetComponent<Outline>().effectColor = LevelsManager.agent.borderColors[1];
			// Seeds level 1 as open for this mode, in the same way as for LevelRank.
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+1) == 0)
			{
				PlayerPrefs.SetInt("CheckpointLevelRank"+1,-1);			
			}
			// Logs this button's rank to the Unity console on every start.
			print("CheckpointLevelRank: "+PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber));
			levelNumberLabel.text = ""+buttonNumber;
			// The same FreshLevelUnlocked key is read for every game type, so the fresh-level
			// number applies to whichever mode is current.
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 0 || ((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (PlayerPrefs.GetInt("FreshLevelUnlocked") == buttonNumber)))
			{				
				levelLockedSet.gameObject.SetActive(true);
				scoreLabelSet.gameObject.SetActive(false);
				fullScoreStar.gameObject.SetActive(false);
				badgeIcons[0].gameObject.SetActive(false);
				badgeIcons[1].gameObject.SetActive(false);
				badgeIcons[2].gameObject.SetActive(false);
				mapIcon.texture = LevelsManager.agent.lockTexture;
				mapBg.texture = null;
				mapBg.color = LevelsManager.agent.mapBgColor;
			}
			else if( PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) != 0 )
			{
				int flag = 0;
				mapBg.texture = LevelsManager.agent.mapBgTexture;
				mapBg.color = new Color(1f,1f,1f,1f);
		   
				// Marks the level just before the fresh one for the reveal animation.
				if((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (buttonNumber == PlayerPrefs.GetInt("FreshLevelUnlocked")-1))
				{
					flag = 1;
				}
		   
				if(flag == 0)
				{
					levelLockedSet.gameObject.SetActive(false);
					badgeIcons[0].gameObject.SetActive(true);
					badgeIcons[1].gameObject.SetActive(true);
					badgeIcons[2].gameObject.SetActive(true);
				   
					// The maximum comes from the shared MaximumScore key and the final score from
					// CheckpointFinalScore.
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
					{
                        scoreLabel.text = "" + PlayerPrefs.GetInt("CheckpointFinalScore" + buttonNumber) + "/" + PlayerPrefs.GetInt("MaximumScore" + buttonNumber);
					}
					else
					{
						scoreLabel.text = "0";
					}
				
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("CheckpointFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
					{
						fullScoreStar.gameObject.SetActive(true);
					}
					else
					{
						fullScoreStar.gameObject.SetActive(false);
					}
				
		    
				    
					if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 1)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
						badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
					}
				    
					if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 2)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
					}
				    
					if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 3)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
					}
				}
				else
				{
					StartCoroutine( animateLevelBadgesAndUnlockLevel() );
				}
			}
		}    
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
		{
			// Same flow with HPLevelRank, HpFinalScore and border colour 2.
			gameObject.GetComponent<Outline>().effectColor = LevelsManager.agent.borderColors[2];
			if(PlayerPrefs.GetInt("HPLevelRank"+1) == 0)
			{
				PlayerPrefs.SetInt("HPLevelRank"+1,-1);			
			}
			print("HPLevelRank: "+PlayerPrefs.GetInt("HPLevelRank"+buttonNumber));
			levelNumberLabel.text = ""+buttonNumber;
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 0 || ((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (PlayerPrefs.GetInt("FreshLevelUnlocked") == buttonNumber)))
			{				
				levelLockedSet.gameObject.SetActive(true);
				scoreLabelSet.gameObject.SetActive(false);
				fullScoreStar.gameObject.SetActive(false);
				badgeIcons[0].gameObject.SetActive(false);
				badgeIcons[1].gameObject.SetActive(false);
				badgeIcons[2].gameObject.SetActive(false);
				mapIcon.texture = LevelsManager.agent.lockTexture;
				mapBg.texture = null;
				mapBg.color = LevelsManager.agent.mapBgColor;
			}
			else if( PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) != 0 )
			{
				int flag = 0;
				mapBg.texture = LevelsManager.agent.mapBgTexture;
				mapBg.color = new Color(1f,1f,1f,1f);
		   
				if((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (buttonNumber == PlayerPrefs.GetInt("FreshLevelUnlocked")-1))
				{
					flag = 1;
				}
		   
				if(flag == 0)
				{
					levelLockedSet.gameObject.SetActive(false);
					badgeIcons[0].gameObject.SetActive(true);
					badgeIcons[1].gameObject.SetActive(true);
					badgeIcons[2].gameObject.SetActive(true);
				   
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
					{
                        // The final score is read from HpFinalScore, over the shared MaximumScore.
                        scoreLabel.text = "" + PlayerPrefs.GetInt("HpFinalScore" + buttonNumber) + "/" + PlayerPrefs.GetInt("MaximumScore" + buttonNumber);
					}
					else
					{
						scoreLabel.text = "0";
					}
				
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("HpFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
					{
						fullScoreStar.gameObject.SetActive(true);
					}
					else
					{
						fullScoreStar.gameObject.SetActive(false);
					}
				
		    
				    
					if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 1)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
						badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
					}
				    
					if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 2)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
					}
				    
					if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 3)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
					}
				}
				else
				{
					StartCoroutine( animateLevelBadgesAndUnlockLevel() );
				}
			}
		}    
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.SmashAndCrash)
		{
			// Same flow with SCLevelRank, ScFinalScore and border colour 3.
			gameObject.GetComponent<Outline>().effectColor = LevelsManager.agent.borderColors[3];
			if(PlayerPrefs.GetInt("SCLevelRank"+1) == 0)
			{
				PlayerPrefs.SetInt("SCLevelRank"+1,-1);			
			}
			print("SCLevelRank: "+PlayerPrefs.GetInt("SCLevelRank"+buttonNumber));
			levelNumberLabel.text = ""+buttonNumber;
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 0 || ((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (PlayerPrefs.GetInt("FreshLevelUnlocked") == buttonNumber)))
			{				
				levelLockedSet.gameObject.SetActive(true);
				scoreLabelSet.gameObject.SetActive(false);
				fullScoreStar.gameObject.SetActive(false);
				badgeIcons[0].gameObject.SetActive(false);
				badgeIcons[1].gameObject.SetActive(false);
				badgeIcons[2].gameObject.SetActive(false);
				mapIcon.texture = LevelsManager.agent.lockTexture;
				mapBg.texture = null;
				mapBg.color = LevelsManager.agent.mapBgColor;
			}
			else if( PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) != 0 )
			{
				int flag = 0;
				mapBg.texture = LevelsManager.agent.mapBgTexture;
				mapBg.color = new Color(1f,1f,1f,1f);
		   
				if((PlayerPrefs.GetInt("FreshLevelUnlocked") != 0) && (buttonNumber == PlayerPrefs.GetInt("FreshLevelUnlocked")-1))
				{
					flag = 1;
				}
		   
				if(flag == 0)
				{
					levelLockedSet.gameObject.SetActive(false);
					badgeIcons[0].gameObject.SetActive(true);
					badgeIcons[1].gameObject.SetActive(true);
					badgeIcons[2].gameObject.SetActive(true);
				   
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
					{
                        // The final score is read from ScFinalScore, over the shared MaximumScore.
                        scoreLabel.text = "" + PlayerPrefs.GetInt("ScFinalScore" + buttonNumber) + "/" + PlayerPrefs.GetInt("MaximumScore" + buttonNumber);
					}
					else
					{
						scoreLabel.text = "0";
					}
				
					if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("ScFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
					{
						fullScoreStar.gameObject.SetActive(true);
					}
					else
					{
						fullScoreStar.gameObject.SetActive(false);
					}
				
		    
				    
					if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 1)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
						badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
					}
				    
					if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 2)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
						badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
					}
				    
					if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 3)
					{
						badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
					}
				}
				else
				{
					StartCoroutine( animateLevelBadgesAndUnlockLevel() );
				}
			}
		}    
	}
	
	/// <summary>
	/// Reveals the level just completed. It hides everything, waits 1 s, pops in the earned badges
	/// one by one, counts the score up from 1, pops the star if earned, waits 1 s more and asks
	/// LevelsManager.agent to scroll on. With rank 1 and a final score of 40, it takes about 1 +
	/// 0.75 + 0.7 s, plus 40 count steps, plus 0.25 + 1 s. Each step waits 0.01 s but at least one
	/// frame, so at 60 frames per second the count alone lasts about two thirds of a second.
	/// </summary>
	IEnumerator animateLevelBadgesAndUnlockLevel()
	{	
		// Raised first so OnUpdate disables every level button during the animation. This
		// coroutine never lowers it; the reset happens in unlockLevel.
		LevelsManager.agent.animationFlag = 1;
		levelLockedSet.gameObject.SetActive(false);
		badgeIcons[0].gameObject.SetActive(false);
		badgeIcons[1].gameObject.SetActive(false);
		badgeIcons[2].gameObject.SetActive(false);
		fullScoreStar.gameObject.SetActive(false);
		// The score starts at 0 out of the maximum; with MaximumScore 0 it reads 0/0 and the
		// count-up below is skipped.
		scoreLabel.text = "0/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);

		// Pause before any badge appears; all three icons stay hidden meanwhile.
		yield return new WaitForSeconds(1f);
		
		if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
		{
			// For rank 1, three badges each start at 2.5 times their size and shrink to 1 in 0.25
			// s. Each wait matches the tween time, so the next badge starts as the previous one
			// lands.
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				// iTween sends the playBadgeSound message by name to this gameObject when each
				// scale ends, so renaming that method silences the hits without a compile error.
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[2].gameObject.SetActive(true);
				badgeIcons[2].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[2].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			// Rank 2 fills two badges and starts them at a smaller scale of 2.
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];

				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			// Rank 3 fills a single badge, also starting at scale 2.
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}

			// Pause after the badges before the score starts counting.
			yield return new WaitForSeconds(0.7f);
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
				// Counts from 1 up to the stored final score, with one label update and one tick
				// per step. A final score of 0 or below skips the loop and leaves 0/maximum on the
				// label.
				for(int i=1; i<=PlayerPrefs.GetInt("FinalScore"+buttonNumber); i++)
				{
					scoreLabel.text =""+i+"/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);
					
					// The tick plays only if a SoundBase instance exists; otherwise the count runs
					// silently.
					if (SoundBase.Instance != null) {
						SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
					}
					yield return new WaitForSeconds(0.01f);
				}
			}
			
			// Same star rule as the static path. The star grows from scale 0 to 1 in 0.25 s while
			// spinning about z over 0.5 s, and the best-star clip plays.
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("FinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
				
				fullScoreStar.transform.localScale = new Vector3(0,0,0);
				iTween.ScaleTo(fullScoreStar.gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
				iTween.RotateBy(fullScoreStar.gameObject,iTween.Hash("z",  1, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));

				if (SoundBase.Instance != null) {
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
				}
				yield return new WaitForSeconds(0.25f);
			}
		    
		    
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
		{
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[2].gameObject.SetActive(true);
				badgeIcons[2].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[2].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			yield return new WaitForSeconds(0.7f);
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
                // Counts up to CheckpointFinalScore rather than FinalScore.
                for (int i = 1; i <= PlayerPrefs.GetInt("CheckpointFinalScore" + buttonNumber); i++)
				{
					scoreLabel.text =""+i+"/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);
		    
					if (SoundBase.Instance != null) {
						SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
					}
					yield return new WaitForSeconds(0.01f);
				}
			}
			
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("CheckpointFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
				
				fullScoreStar.transform.localScale = new Vector3(0,0,0);
				iTween.ScaleTo(fullScoreStar.gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
				iTween.RotateBy(fullScoreStar.gameObject,iTween.Hash("z",  1, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
				

				if (SoundBase.Instance != null) {
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
				}
				yield return new WaitForSeconds(0.25f);
			}
		    
		    
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
		{
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[2].gameObject.SetActive(true);
				badgeIcons[2].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[2].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			yield return new WaitForSeconds(0.7f);
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
                // Counts up to HpFinalScore.
                for (int i = 1; i <= PlayerPrefs.GetInt("HpFinalScore" + buttonNumber); i++)
				{
					scoreLabel.text =""+i+"/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);
		    
					if (SoundBase.Instance != null) {
						SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
					}
					yield return new WaitForSeconds(0.01f);
				}
			}
			
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("HpFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
				
				fullScoreStar.transform.localScale = new Vector3(0,0,0);
				iTween.ScaleTo(fullScoreStar.gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
				iTween.RotateBy(fullScoreStar.gameObject,iTween.Hash("z",  1, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
				
				
				if (SoundBase.Instance != null) {
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
				}
				yield return new WaitForSeconds(0.25f);
			}
		    
		    
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.SmashAndCrash)
		{
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[2].gameObject.SetActive(true);
				badgeIcons[2].transform.localScale = new Vector3(2.5f,2.5f,2.5f);
				iTween.ScaleTo(badgeIcons[2].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
				
				badgeIcons[1].gameObject.SetActive(true);
				badgeIcons[1].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[1].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				
				badgeIcons[0].gameObject.SetActive(true);
				badgeIcons[0].transform.localScale = new Vector3(2f,2f,2f);
				iTween.ScaleTo(badgeIcons[0].gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "playBadgeSound","oncompletetarget", gameObject));
				yield return new WaitForSeconds(0.25f);
			}
		    
			yield return new WaitForSeconds(0.7f);
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
                // Counts up to ScFinalScore.
                for (int i = 1; i <= PlayerPrefs.GetInt("ScFinalScore" + buttonNumber); i++)
				{
					scoreLabel.text =""+i+"/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);
		    
					if (SoundBase.Instance != null) {
						SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.tickSound);
					}
					yield return new WaitForSeconds(0.01f);
				}
			}
			
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("ScFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
				
				fullScoreStar.transform.localScale = new Vector3(0,0,0);
				iTween.ScaleTo(fullScoreStar.gameObject,iTween.Hash("scale",  new Vector3(1f,1f,1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
				iTween.RotateBy(fullScoreStar.gameObject,iTween.Hash("z",  1, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
				
				
				if (SoundBase.Instance != null) {
					SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bestStar);
				}
				yield return new WaitForSeconds(0.25f);
			}
		    
		    
		}

		// Final pause, then scrollToNextLevel. A GameType outside the four still reaches this
		// point after only the first 1 s wait.
		yield return new WaitForSeconds(1f);
		LevelsManager.agent.scrollToNextLevel();
    }
    
    /// <summary>
    /// Called only by iTween's oncomplete message, not from any line in this class, so it must keep
    /// this exact name. It logs a line and plays the badge-hit clip if SoundBase exists.
    /// </summary>
    void playBadgeSound()
    {
	    print("playBadgeSound");
	    if (SoundBase.Instance != null) {
		    SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.badgeHit);
	    }
    }
	
	/// <summary>
	/// Redraws this button as open, with its score, star and badges for the current GameType. It
	/// then lowers animationFlag so OnUpdate re-enables the buttons, and plays the unlock sound. It
	/// is public and not called in this class; it undoes the locked look that OnStart gives the
	/// FreshLevelUnlocked level.
	/// </summary>
	public void unlockLevel()
	{
		levelLockedSet.gameObject.SetActive(false);
		// Unlike the static open path in OnStart, this path also shows scoreLabelSet.
		scoreLabelSet.gameObject.SetActive(true);
		badgeIcons[0].gameObject.SetActive(true);
		badgeIcons[1].gameObject.SetActive(true);
		badgeIcons[2].gameObject.SetActive(true);
		// Swaps the flat locked colour back to the textured, opaque-white background.
		mapBg.texture = LevelsManager.agent.mapBgTexture;
		mapBg.color = new Color(1f,1f,1f,1f);
		
		// Same label, star and badge rules as OnStart, chosen per game type.
		if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
		{
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
				scoreLabel.text =""+PlayerPrefs.GetInt("FinalScore"+buttonNumber)+"/"+PlayerPrefs.GetInt("MaximumScore"+buttonNumber);
			}
			else
			{
				scoreLabel.text = "0";
			}
		
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 &&  PlayerPrefs.GetInt("FinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
			}
			else
			{
				fullScoreStar.gameObject.SetActive(false);
			}
		
		    
		    
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
			}
		    
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
			}
		    
			if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
			}
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
		{
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
                scoreLabel.text = "" + PlayerPrefs.GetInt("CheckpointFinalScore" + buttonNumber) + "/" + PlayerPrefs.GetInt("MaximumScore" + buttonNumber);
			}
			else
			{
				scoreLabel.text = "0";
			}
		
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("CheckpointFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
			}
			else
			{
				fullScoreStar.gameObject.SetActive(false);
			}
		
		    
		    
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
			}
		    
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
			}
		    
			if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
			}
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
		{
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
                scoreLabel.text = "" + PlayerPrefs.GetInt("HpFinalScore" + buttonNumber) + "/" + PlayerPrefs.GetInt("MaximumScore" + buttonNumber);
			}
			else
			{
				scoreLabel.text = "0";
			}
		
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("HpFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
			}
			else
			{
				fullScoreStar.gameObject.SetActive(false);
			}
		
		    
		    
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
			}
		    
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
			}
		    
			if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
			}
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.SmashAndCrash)
		{
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber)>0)
			{
                scoreLabel.text = "" + PlayerPrefs.GetInt("ScFinalScore" + buttonNumber) + "/" + PlayerPrefs.GetInt("MaximumScore" + buttonNumber);
			}
			else
			{
				scoreLabel.text = "0";
			}
		
			if( PlayerPrefs.GetInt("MaximumScore"+buttonNumber) > 0 && PlayerPrefs.GetInt("ScFinalScore"+buttonNumber) >= PlayerPrefs.GetInt("MaximumScore"+buttonNumber) )
			{
				fullScoreStar.gameObject.SetActive(true);
			}
			else
			{
				fullScoreStar.gameObject.SetActive(false);
			}
		
		    
		    
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 1)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
				badgeIcons[2].texture = LevelsManager.agent.badgeTextures[2];
			}
		    
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 2)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
				badgeIcons[1].texture = LevelsManager.agent.badgeTextures[1];
			}
		    
			if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) == 3)
			{
				badgeIcons[0].texture = LevelsManager.agent.badgeTextures[0];
			}
		}
		
		// Cleared even when GameType matches no branch, so buttons are released whenever this
		// method runs.
		LevelsManager.agent.animationFlag = 0;
		if (SoundBase.Instance != null) {
			// The unlock clip plays only if a SoundBase instance exists.
			SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.unlockLevel);
		}
    }
    
    
	/// <summary>
	/// Press-down has no effect; the action happens on click.
	/// </summary>
	public override void OnButtonDown()
	{	
	}
	
	public override void OnButtonClicked()
	{	
		respondToButtonClick();
	}
	
	/// <summary>
	/// Plays the click sound, then checks this level's rank for the current GameType. Any non-zero
	/// rank, including the -1 seed, calls LevelsManager.agent.loading, saves SelectedLevel and
	/// loads VehicleSelection. A rank of 0 asks LevelsManager for a pop-up instead. Any other
	/// GameType value only plays the sound.
	/// </summary>
	private void respondToButtonClick()
	{	
	  if (SoundBase.Instance != null) {
		  SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
	  }
	 
	  if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
	  {
	   if(PlayerPrefs.GetInt("LevelRank"+buttonNumber) != 0)
	   {
		   LevelsManager.agent.loading();
		   
		   // Saved before LoadScene; the SelectedLevel key is shared by all four game types.
		   PlayerPrefs.SetInt("SelectedLevel",buttonNumber);
		   SceneManager.LoadScene("VehicleSelection");
		   
	   }
	   else
	   {
		   // The pop-up is placed at the button's x and at 5% of Screen.height, e.g. y = 54 on a
		   // 1080-pixel-high screen.
		   LevelsManager.agent.popUpLabel(new Vector2(transform.position.x,Screen.height*0.05f));
	   }
	  }
	  else if(PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
	  {
	   if(PlayerPrefs.GetInt("CheckpointLevelRank"+buttonNumber) != 0)
	   {
		   LevelsManager.agent.loading();
		   
		   PlayerPrefs.SetInt("SelectedLevel",buttonNumber);
		   SceneManager.LoadScene("VehicleSelection");
		   
	   }
	   else
	   {
		   LevelsManager.agent.popUpLabel(new Vector2(transform.position.x,Screen.height*0.05f));
	   }
	  }
	  else if(PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
	  {
	   if(PlayerPrefs.GetInt("HPLevelRank"+buttonNumber) != 0)
	   {
		   LevelsManager.agent.loading();
		   
		   PlayerPrefs.SetInt("SelectedLevel",buttonNumber);
		   SceneManager.LoadScene("VehicleSelection");
		   
	   }
	   else
	   {
		   LevelsManager.agent.popUpLabel(new Vector2(transform.position.x,Screen.height*0.05f));
	   }
	  }
	  else if(PlayerPrefs.GetInt("GameType") == (int)GameType.SmashAndCrash)
	  {
	   if(PlayerPrefs.GetInt("SCLevelRank"+buttonNumber) != 0)
	   {
		   LevelsManager.agent.loading();
		   
		   PlayerPrefs.SetInt("SelectedLevel",buttonNumber);
		   SceneManager.LoadScene("VehicleSelection");
		   
	   }
	   else
	   {
		   LevelsManager.agent.popUpLabel(new Vector2(transform.position.x,Screen.height*0.05f));
	   }
	  }
	}
	
	
	/// <summary>
	/// Each frame, turns the inherited isEnabled off while animationFlag or JCBridge.purchaseFlag
	/// is 1, and back on only when both are 0. Any other value, such as 2, leaves the current state
	/// unchanged.
	/// </summary>
	public override void OnUpdate()
	{
		if(LevelsManager.agent.animationFlag == 1 || JCBridge.purchaseFlag == 1)
		{
			if(isEnabled)
			{
				isEnabled = false;
			}
		}
		
		// Both flags must be 0 before the button is re-enabled, so a purchase in progress keeps it
		// disabled even after the animation ends.
		if(LevelsManager.agent.animationFlag == 0 && JCBridge.purchaseFlag == 0 && !isEnabled)
		{
			isEnabled = true;
		}
	}
}
