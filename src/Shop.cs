/*
 * Shows coin packs and credits bought coins, exchanging requests and results only through JCBridge
 * static fields. buyThisCoinPack posts a request and raises purchaseFlag; Update polls the flags
 * each frame to show or hide the purchaseBg overlay and to consume a response. addThisCoinPack
 * adds a pack to the TotalCoins preference and refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
	public static Shop agent;
	[HideInInspector]
	public int[] coinsGiven;
	public Text totalCoinsLabels;
	public Text[] coinsLabels;
	public Transform purchaseBg;
	// Use this for initialization
	void Awake ()
	{
		agent = this;
		JCBridge.purchaseFlag = 0;
		// Index 0 stays 0; packs are numbered 1 to 4, and coinsLabels[0] to [3] show packs 1 to 4.
		coinsGiven = new int[5];
		coinsGiven [1] = 1350;
		coinsGiven [2] = 3000;
		coinsGiven [3] = 5000;
		coinsGiven [4] = 8000;
		coinsLabels [0].text = string.Empty + coinsGiven [1] + " for";
		coinsLabels [1].text = string.Empty + coinsGiven [2] + " for";
		coinsLabels [2].text = string.Empty + coinsGiven [3] + " for";
		coinsLabels [3].text = string.Empty + coinsGiven [4] + " for";
		totalCoinsLabels.text = string.Empty + PlayerPrefs.GetInt ("TotalCoins");
		purchaseBg.gameObject.SetActive (false);
	}

	void Update ()
	{
		if (JCBridge.purchaseFlag == 1) {
			purchaseBg.gameObject.SetActive (true);
		}
		if (JCBridge.purchaseFlag == 0) {
			purchaseBg.gameObject.SetActive (false);
		}
		// Its own nonzero response closes the overlay and is consumed; only -1 is logged as a failure.
		if (JCBridge.inAppResponse != 0 && JCBridge.coinPackRequest) {
			if (JCBridge.inAppResponse == -1) {
				print ("purchase unsuccesful...");
			}
			JCBridge.purchaseFlag = 0;
			JCBridge.inAppResponse = 0;
		}

	}

	public void buyThisCoinPack (int n)
	{
		JCBridge.inAppRequest = n;
		JCBridge.coinPackRequest = true;
		JCBridge.purchaseFlag = 1;
	}

	public void addThisCoinPack (int n)
	{
		// n must be 1 to 4 to add coins; 0 adds nothing and a value above 4 is out of range.
		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + coinsGiven [n]);
		totalCoinsLabels.text = string.Empty + PlayerPrefs.GetInt ("TotalCoins");
		if (SoundBase.Instance != null) {
			SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.purchaseSuccessful);
		}
	}
}
