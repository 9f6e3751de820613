/*
 * Builds and runs a hand-made horizontal level carousel. Awake finds a focused level from the
 * saved game type's rank keys, creates one button per map texture 600 units apart, and places the
 * strip on the focused level or on the selected level. Update turns mouse drags into scroll speed,
 * lets that speed decay, and snaps to the nearest level. To snap, it tweens dummyObj and copies
 * its x into the strip's anchoredPosition. Whenever the centred level changes, the theme image and
 * the lock overlay are refreshed. scrollToNextLevel uses the same dummy tween to reach a freshly
 * unlocked level, then calls unlockFreshLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsManager : MonoBehaviour 
{
	public static LevelsManager agent;
	public Texture lockTexture;
	public RawImage theme, themeLock;
	public Text heading;
	public Texture[] themeTextures;
	public Texture[] mapTextures;
	public Texture[] badgeTextures;
	
	public Texture mapBgTexture;
	public Color mapBgColor;
	
	
	 
	public RectTransform levelButtonPrefab;
	public RectTransform fadeLabelPrefab;
	public Transform loadingBg;
	private RectTransform tempButton;
	private RectTransform rectTransform;

	private int isTouched;
	private int totalLevels;
	private int targetTheme, currentTheme, centerFlag;

	public float prevX, scrollSpeed;
	[HideInInspector]
	public int animationFlag;
	private GameObject dummyObj;

	void Awake()
	{
		int focusedLevel = 0;

		if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
		{
			// This finds the highest level with a nonzero rank. A missing key reads as 0, so
			// focusedLevel stays 0 when no rank is saved.
			for(int i = 1 ; i <= 30 ; i++ )
			{
				if(PlayerPrefs.GetInt("LevelRank"+i)!= 0)
				{
					focusedLevel = i;
				}

			}
			
			// borderColors is indexed 0 to 3 by mode, so it needs at least four entries.
			heading.text = "Select Rally Race Level"; heading.color = borderColors[0];
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
		{
			for(int i = 1 ; i <= 30 ; i++ )
			{
				if(PlayerPrefs.GetInt("CheckpointLevelRank"+i) != 0)
				{
					focusedLevel = i;
				}
			}
			heading.text = "Select Knock-Out Race Level";heading.color = borderColors[1];
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
		{
			for(int i = 1 ; i <= 30 ; i++ )
			{
				if(PlayerPrefs.GetInt("HPLevelRank"+i) != 0)
				{
					focusedLevel = i;
				}
			}
			
			heading.text = "Select Cop Pursuit Level";heading.color = borderColors[2];
		}
		else if(PlayerPrefs.GetInt("GameType") == (int)GameType.SmashAndCrash)
		{
			for(int i = 1 ; i <= 30 ; i++ )
			{
				if(PlayerPrefs.GetInt("SCLevelRank"+i) != 0)
				{
					focusedLevel = i;
				}
			}
			heading.text = "Select Smash & Crash Level";heading.color = borderColors[3];
		}



		agent = this;
		
		totalLevels = mapTextures.Length;
		rectTransform = transform as RectTransform;
		
		// Button i is placed at x = (i-1)*600, so level 3 sits at 1200. buttonNumber is 1-based.
		for(int i=1 ; i <= totalLevels ; i++)
		{
			tempButton = Instantiate(levelButtonPrefab, transform);
			tempButton.anchoredPosition = new Vector2((i-1)*600, 0);
			
			ButtonResponderLevels buttonResponder = tempButton.transform.GetComponent<ButtonResponderLevels>();
			buttonResponder.buttonNumber = i;
			buttonResponder.mapIcon.texture = mapTextures[i-1];
		}
		
		// The strip x is -(level-1)*600, so level 4 gives -1800. A focusedLevel of 0 gives +600,
		// which the clamp in Update pulls back to 0 on the first frame.
		if (PlayerPrefs.GetInt("FreshLevelUnlocked") != 0)
		{
			rectTransform.anchoredPosition = new Vector2(-((PlayerPrefs.GetInt("SelectedLevel")-1)*600), rectTransform.anchoredPosition.y);
		}
		else
		{
			rectTransform.anchoredPosition = new Vector2(-((focusedLevel-1)*600), rectTransform.anchoredPosition.y);
			
		}
		// Integer division truncates toward zero, so this picks the nearest 1-based level, with
		// ties going to the later one. For example, x -1800 gives (-2100)/600 = -3, then -4, then
		// 4. x 0 gives 0, then -1, then 1.
		targetTheme = -1 + ((int)rectTransform.anchoredPosition.x - 300)/600;targetTheme*=-1;
	}

	
	void Start()
	{
		// An empty carrier for tweens: iTween moves its x, and Update copies that x into the strip
		// while centerFlag is 0.
		dummyObj = new GameObject();
		dummyObj.transform.position = new Vector3(rectTransform.anchoredPosition.x, 0, 0);
		
		if(SoundBase.Instance!=null && !SoundBase.Instance.GetComponent<AudioSource>().isPlaying)
		{
			SoundBase.Instance.GetComponent<AudioSource>().clip = SoundBase.Instance.menuMusic;
			SoundBase.Instance.GetComponent<AudioSource>().loop = true;
			SoundBase.Instance.GetComponent<AudioSource>().Play();
		}
		
		if(AdsRemover.agent != null)	{
			AdsRemover.agent.showRemoveAdsButton();
			AdsRemover.agent.setMovingTextYPosition(Screen.height*0.12f);
		}
			
			
	}
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0)) {isTouched = 1; prevX = Input.mousePosition.x;}
		if(Input.GetMouseButtonUp(0)) isTouched = 0;
		
		// While an animation or a purchase is under way, touch input and momentum are dropped.
		if(animationFlag == 1 || JCBridge.purchaseFlag == 1)	{	isTouched = 0;	scrollSpeed = 0;	}
		
		// While dragging, the speed is this frame's pointer change in x. centerFlag 1 stops the
		// dummy's x from being copied into the strip, and it marks that a snap is still owed.
		if(isTouched ==1)	{	scrollSpeed = Input.mousePosition.x - prevX;	prevX = Input.mousePosition.x;	iTween.Stop(gameObject);		centerFlag = 1;		}
		if(isTouched ==0)
		{	
			// After release, the speed decays by 5% per frame, for example 40, then 38, then 36.1.
			// Once it is inside ±10 and not zero, the dummy starts at the strip's x and eases in
			// 0.5 s to the nearest level's slot, -600*(targetTheme-1).
			scrollSpeed*=0.95f;
			if(scrollSpeed > -10 && scrollSpeed < 10 && scrollSpeed != 0)	
			{
				dummyObj.transform.position = new Vector3(rectTransform.anchoredPosition.x, 0, 0);
				iTween.MoveTo(dummyObj, iTween.Hash("position", new Vector3(-600*(targetTheme-1), transform.position.y),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));	scrollSpeed = 0;	centerFlag = 0;
			}
		}
		
		
		// This copy is how the snap tweens move the strip.
		if(centerFlag ==0)	rectTransform.anchoredPosition = new Vector2(dummyObj.transform.position.x, rectTransform.anchoredPosition.y);
		
		// Handles a release with no momentum left, such as a tap or a speed zeroed by the clamp,
		// by snapping the same way.
		if(isTouched ==0 && scrollSpeed == 0 && centerFlag != 0)	{	
			dummyObj.transform.position = new Vector3(rectTransform.anchoredPosition.x, 0, 0);
			iTween.MoveTo(dummyObj, iTween.Hash("position", new Vector3(-600*(targetTheme-1), transform.position.y),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));	centerFlag = 0;	}
		
		// Momentum is applied, then x is clamped between -(totalLevels-1)*600 and 0, and hitting a
		// bound kills the speed. For example, 30 levels give a minimum of -17400.
		rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x + scrollSpeed, rectTransform.anchoredPosition.y);
		if(rectTransform.anchoredPosition.x > 0)	{	rectTransform.anchoredPosition = new Vector2(0, rectTransform.anchoredPosition.y);		scrollSpeed = 0;}
		if(rectTransform.anchoredPosition.x < -((totalLevels-1)*600)) {	rectTransform.anchoredPosition = new Vector2(-((totalLevels-1)*600), rectTransform.anchoredPosition.y);	scrollSpeed = 0;}
		
		// currentTheme starts at 0, so the first frame always refreshes the theme. themeTextures
		// needs one entry per level, indexed from level 1.
		targetTheme = -1 + ((int)rectTransform.anchoredPosition.x - 300)/600;targetTheme*=-1;
		if(currentTheme != targetTheme)
		{ 
			currentTheme = targetTheme;
			theme.texture = themeTextures[currentTheme-1];
			if(PlayerPrefs.GetInt("GameType") == (int)GameType.RallyRace)
			{
				// The lock is shown when the centred level has no saved rank, or when it is the
				// pending fresh unlock not yet revealed.
				if(PlayerPrefs.GetInt("LevelRank" + currentTheme) == 0 || PlayerPrefs.GetInt("FreshLevelUnlocked")==currentTheme)
					themeLock.gameObject.SetActive(true);
				else
					themeLock.gameObject.SetActive(false);
				
			}
			else if(PlayerPrefs.GetInt("GameType") == (int)GameType.CheckpointChallenge)
			{
				if(PlayerPrefs.GetInt("CheckpointLevelRank" + currentTheme) == 0 || PlayerPrefs.GetInt("FreshLevelUnlocked")==currentTheme)
					themeLock.gameObject.SetActive(true);
				else
					themeLock.gameObject.SetActive(false);
				
			}
			else if(PlayerPrefs.GetInt("GameType") == (int)GameType.HumanPursuit)
			{
				if(PlayerPrefs.GetInt("HPLevelRank" + currentTheme) == 0 || PlayerPrefs.GetInt("FreshLevelUnlocked")==currentTheme)
					themeLock.gameObject.SetActive(true);
				else
					themeLock.gameObject.SetActive(false);
				
			}
			else if (PlayerPrefs.GetInt ("GameType") == (int)GameType.SmashAndCrash)
			{
				if (PlayerPrefs.GetInt ("SCLevelRank" + currentTheme) == 0 || PlayerPrefs.GetInt ("FreshLevelUnlocked") == currentTheme)
					themeLock.gameObject.SetActive (true);
				else
					themeLock.gameObject.SetActive (false);
			}
		}
		
		
	}

	/// <summary>
	/// The dummy starts at the strip's x and tweens for 1.5 s to the pending level's slot.
	/// centerFlag 0 makes the strip follow it. The lock stays visible until iTween calls
	/// unlockFreshLevel by name on arrival.
	/// </summary>
	public void scrollToNextLevel()
	{
		print ("scrollToNextLevel");
		dummyObj.transform.position = new Vector3(rectTransform.anchoredPosition.x, 0, 0);
		iTween.MoveTo(dummyObj, iTween.Hash("position", new Vector3(-600*(PlayerPrefs.GetInt("FreshLevelUnlocked")-1), transform.position.y),
		                                    "time",1.5f,"easetype",iTween.EaseType.easeOutQuad,"oncomplete","unlockFreshLevel", "oncompletetarget", this.gameObject));
		themeLock.gameObject.SetActive(true);	centerFlag = 0;
		
		
	}
	
	
	void unlockFreshLevel()
	{
		
		int level = PlayerPrefs.GetInt("FreshLevelUnlocked");
		// Child index level-1 assumes the buttons are this transform's children in the order Awake
		// created them.
		ButtonResponderLevels buttonResponder	= transform.GetChild(level-1).GetComponent<ButtonResponderLevels>();
		buttonResponder.unlockLevel();
		buttonResponder.mapIcon.texture = mapTextures[level-1];
		
		themeLock.gameObject.SetActive(false);
		
		// Clearing the flag keeps the lock check in Update from treating this level as pending.
		PlayerPrefs.SetInt("FreshLevelUnlocked", 0);
	}
	
	public void popUpLabel(Vector2 pos)
	{
		tempButton = Instantiate(fadeLabelPrefab, pos, fadeLabelPrefab.rotation);
		tempButton.SetParent(transform.parent);
		// Scales the label by screen height over 768, so a screen 1536 pixels high doubles it.
		tempButton.localScale = tempButton.localScale*(Screen.height/768f);
	}
	
	public void loading()
	{
		loadingBg.gameObject.SetActive(true);
	}
	
	public Color[] borderColors;
}
