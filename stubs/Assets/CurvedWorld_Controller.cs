// Stand-in for the Curved World shader controller: the renderer's bend settings, which here are only held.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	/// <summary>
	/// Holds the bend the game sets each frame; nothing is drawn, so nothing reads it but the game
	/// and tests.
	/// </summary>
	public class CurvedWorld_Controller : MonoBehaviour
	{
		public float _V_CW_Bend_X;
		public float _V_CW_Bend_Y;
		public float _V_CW_Bias_Y;
	}
}
