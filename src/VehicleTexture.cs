using UnityEngine;

/// <summary>
/// Picks the body texture and siren/blade visibility once, from the GameType stored in PlayerPrefs.
/// Any other value leaves the scene setup untouched.
/// </summary>
public class VehicleTexture : MonoBehaviour {

	public Renderer body;
	public Renderer reflectionBody;
	public Material mat;
	public Transform siren;
	public Transform blades;
	public Texture normaTexture;
	public Texture copTexture;
	
	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.CRIMINAL || PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.TIME){ //normal driving car

			// Sets the texture on the material asset itself, so every renderer sharing mat shows
			// the change.
			mat.mainTexture = normaTexture;
			siren.gameObject.SetActive(false);
			blades.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.COP){  //cop chasing car
	
			// Cop mode leaves the siren in whatever state the scene gave it.
			mat.mainTexture = copTexture;
			blades.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.PLANE){  //normal chasing car in plane mode
	
			mat.mainTexture = normaTexture;
			siren.gameObject.SetActive(false);
			blades.gameObject.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("GameType") == (int)CHASE_GAME_TYPES.OUTRUN){  //normal chasing car in outrun mode
	
			mat.mainTexture = normaTexture;
			siren.gameObject.SetActive(false);
			blades.gameObject.SetActive(false);
		}
	}
}
