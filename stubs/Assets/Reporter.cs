// Stand-in for the in-game log viewer (Reporter): it draws nothing and only counts the draws it is asked for.
using UnityEngine;

/// <summary>
/// ReporterGUI hands its OnGUI to OnGUIDraw; drawCount shows that it did.
/// </summary>
public class Reporter : MonoBehaviour {

	public int drawCount;

	public void OnGUIDraw() {
		drawCount++;
	}
}
