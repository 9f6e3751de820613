using UnityEngine;

public class AkBarUpdater : MonoBehaviour {
	public int number;
	RectTransform rectTransform;
	Vector3 ActualScale;
	Vector2 ActualPosition;
	Vector2 ActualSize;
	 static AkBarUpdater agent;
	// Use this for initialization
	void Start () {
	// Must sit on a UI object; otherwise the cast yields null and Start throws.
	agent=this;
	 rectTransform= transform as RectTransform;
		ActualScale = rectTransform.localScale;
		ActualPosition = rectTransform.anchoredPosition;
		ActualSize = rectTransform.sizeDelta;
	}

	// Update is called once per frame
	void Update () {
		if(number == 1)
		{
		}
		
	}

}
