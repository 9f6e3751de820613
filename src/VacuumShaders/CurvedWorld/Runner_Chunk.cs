/*
 * Scrolls a track piece along the shared direction each frame, and has the manager destroy it past
 * z -100.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Move Element")]
	public class Runner_Chunk : MonoBehaviour 
	{
		void Update()
		{
			transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
		}

		void FixedUpdate()
		{
			if(transform.position.z < -100)
				Runner_SceneManager.get.DestroyChunk(this);
		}
	}
}
