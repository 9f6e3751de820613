using UnityEngine;

/// <summary>
/// The sound bank. Lives in MainMenu and is kept across scene loads; a copy loaded with MainMenu
/// again destroys itself. Callers play through the AudioSource on this object.
/// </summary>
public class SoundBase : MonoBehaviour
{
	public static SoundBase Instance;

	public AudioClip menuMusic;
	public AudioClip[] gameplayMusics;

	public AudioClip click, tickSound, whooshSound;
	public AudioClip bestStar, animateBadge, badgeHit, unlockLevel, levelComplete, purchaseSuccessful;
	public AudioClip countdown, goNow, checkpoint, horn;
	public AudioClip coinCollected, fuelNitroCollected, fuelLow, nitroLaunch;
	public AudioClip playerHitsObtacles, playerHitsOpponent;

	void Awake ()
	{
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}
}
