/*
 * Picks the body texture for each opponent in Start. In most game types, and for cop opponents of
 * type 1, the texture is random. Otherwise textures are taken in descending order through the
 * static textureNumber counter, which all instances share.
 */
using UnityEngine;

public class OppTextureManager : MonoBehaviour {
    public int number;
    public Renderer body;
    public Texture[] textures;

    public static int textureNumber;

    private static int count=0;

	// Use this for initialization
	void Start () {

         if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.CRIMINAL || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.TIME || (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP && this.GetComponent<Opponent>().type==1) || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.PLANE || GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
        {
            setRandomTexture();

           
        }else
         {

             // Example: with 4 opponents, successive opponents get indexes 3, 2, 1 and 0. The
             // counter is not reset in this class.
             int textureIndex = MapManager.agent.policeModeTotalOpponents - textureNumber-1;
             print("Texrue...." + textureIndex);
             textureNumber++;
             body.material.mainTexture = textures[textureIndex];
         }
	
	}
	
    public void setRandomTexture()
    {
        // Random.Range with int arguments excludes the upper bound, so number is 1 to 5. The
        // textures array needs at least five entries.
        number = Random.Range(0, 5)+1;
       body.material.mainTexture=textures[number-1];
    }

    public void setTexture(int indx)
    {
        body.material.mainTexture = textures[indx];
    }

}
