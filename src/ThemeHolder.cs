using UnityEngine;
/// <summary>
/// The last awakened instance becomes agent, the shared source of sky and road prefabs.
/// </summary>
public class ThemeHolder : MonoBehaviour {
	public static ThemeHolder agent;
	public Texture skyTexture;
	public Color skyColor;
	public Transform[] roadPrefabs;
	// Use this for initialization
	void Awake () {
		agent=this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
