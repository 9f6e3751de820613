using UnityEngine;

/// <summary>
/// The remove-ads button and the moving text beside it. Lives in MainMenu and is kept across
/// scene loads, since menus, level selection, pause, crash and results screens show or hide it.
/// Once "AdsRemoved" is 1 the button stays hidden.
/// </summary>
public class AdsRemover : MonoBehaviour
{
	public static AdsRemover agent;

	// The store request for ad removal; coin packs use 1 to 4 and the main menu's modes 2 to 5.
	public const int removeAdsRequest = 6;

	public Transform removeAdsButton;
	public MovingText movingText;

	private Vector3 buttonPosition, textPosition;

	void Awake ()
	{
		if (agent != null && agent != this) {
			Destroy (gameObject);
			return;
		}
		agent = this;
		DontDestroyOnLoad (gameObject);
		// The button's place on the right and the text's place, as laid out in the scene.
		buttonPosition = removeAdsButton.position;
		textPosition = movingText.transform.position;
	}

	void Update ()
	{
		// Answers its own request, since most screens it shows on have no shop to do it.
		if (JCBridge.inAppRequest == removeAdsRequest && JCBridge.inAppResponse != 0) {
			if (JCBridge.inAppResponse == -1) {
				print ("remove ads purchase unsuccesful...");
			}
			JCBridge.purchaseFlag = 0;
			JCBridge.inAppResponse = 0;
		}
	}

	public void hideRemoveAdsButton ()
	{
		removeAdsButton.gameObject.SetActive (false);
		movingText.gameObject.SetActive (false);
	}

	public void showRemoveAdsButton ()
	{
		show (buttonPosition);
	}

	/// <summary>
	/// Shows the button mirrored to the left side of the screen.
	/// </summary>
	public void showRemoveAdsButtonLeft ()
	{
		show (new Vector3 (Screen.width - buttonPosition.x, buttonPosition.y, buttonPosition.z));
	}

	void show (Vector3 position)
	{
		if (PlayerPrefs.GetInt ("AdsRemoved") == 1) {
			hideRemoveAdsButton ();
			return;
		}
		removeAdsButton.position = position;
		movingText.transform.position = textPosition;
		removeAdsButton.gameObject.SetActive (true);
		movingText.gameObject.SetActive (true);
	}

	public void setMovingTextYPosition (float y)
	{
		Vector3 p = movingText.transform.position;
		movingText.transform.position = new Vector3 (p.x, y, p.z);
	}

	/// <summary>
	/// Queues the purchase; JCBridge asks the store and sets "AdsRemoved" when it is paid.
	/// </summary>
	public void removeAds ()
	{
		JCBridge.inAppRequest = removeAdsRequest;
		JCBridge.purchaseFlag = 1;
	}
}
