/*
 * Each frame, sets the Image fill to GamePlay.agent.health divided by 3, and hides the parent in
 * COP and PLANE games.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	private Image img;
	
	void Start ()
	{
		if(GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.COP || GamePlay.agent.gameType==(int)CHASE_GAME_TYPES.PLANE)
		{
			transform.parent.gameObject.SetActive(false);
		}
		img = transform.GetComponent<Image>();
	}

	void Update ()
	{
		img.fillAmount = GamePlay.agent.health/3;
	}
}
