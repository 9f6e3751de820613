// Stand-in for the iOS haptic feedback plug-in: the phone's haptic engine, which here records and logs each feedback triggered.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain object made on first use, so no scene object is needed. Every feedback triggered is
/// kept in triggered, in order, for the host and tests to read.
/// </summary>
public class iOSHapticFeedback {

	public enum iOSFeedbackType {
		ImpactLight,
		ImpactMedium,
		ImpactHeavy,
		Success
	}

	static iOSHapticFeedback instance;

	public List<iOSFeedbackType> triggered = new List<iOSFeedbackType>();

	public static iOSHapticFeedback Instance {
		get {
			if (instance == null) instance = new iOSHapticFeedback();
			return instance;
		}
	}

	public void Trigger(iOSFeedbackType feedbackType) {
		triggered.Add(feedbackType);
		Debug.Log("Haptic feedback: " + feedbackType);
	}
}
