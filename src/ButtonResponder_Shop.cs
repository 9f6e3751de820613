/*
 * Shop buttons accept a click only when no alert is active, meaning isAlertActived is 0. A click
 * plays a sound, then buys coin pack 1 to 4 by buttonNumber, or removes ads for button 5. OnUpdate
 * turns the button off while JCBridge.purchaseFlag is 1 and back on at 0.
 */
using UnityEngine;

public class ButtonResponder_Shop : ButtonListener
{
	public int buttonNumber;
	
	public override void OnStart(){		
		switch(buttonNumber){
			case 1: break;
			case 2: break;
			case 3: break;
			case 4: break;
		}
	}

	public override void OnButtonHold() {}
	
	public override void OnButtonClicked ()
	{
		print(GUIEvents.isAlertActived);
		isEnabled = GUIEvents.isAlertActived == 0;

		if(isEnabled) respondToButtonClick();
	}
	
	private void respondToButtonClick(){
		
		// audio sound applied
		if(SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);

		if(buttonNumber >= 1 && buttonNumber <= 4)Shop.agent.buyThisCoinPack(buttonNumber);
		if(buttonNumber == 5 && AdsRemover.agent != null) AdsRemover.agent.removeAds();
	}

	/** extra available features **/ 
	public override void OnUpdate()	{
		if(JCBridge.purchaseFlag == 1) isEnabled = false;
		if(JCBridge.purchaseFlag == 0) isEnabled = true;
	}
	
}
