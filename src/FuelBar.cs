using UnityEngine;

public class FuelBar : MonoBehaviour
{
	private UnityEngine.UI.Image img;
	
	// Use this for initialization
	void Start ()
	{
		if(GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE) transform.parent.gameObject.SetActive(false);
		img = transform.GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update ()
	{		
		// Integer division steps the fill in tenths; for example, fuel 57 gives 5, which fills to
		// 0.5.
		int amount = (int)GamePlay.agent.fuel / 10;
		img.fillAmount = amount / 10f;
	}
}
