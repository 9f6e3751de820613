/*
 * On Awake, keeps only the map whose 1-based index equals the saved SelectedLevel and destroys
 * every other map.
 */
using UnityEngine;

public class MapSelecter : MonoBehaviour 
{
	// Use this for initialization
	public Transform[] maps;
	void Awake () 
	{
		for(int i =0; i < maps.Length ; i++)
		{

			if(i ==PlayerPrefs.GetInt("SelectedLevel") -1)
			maps[i].gameObject.SetActive(true);
			else
			Destroy(maps[i].gameObject);
		}
	}

}
