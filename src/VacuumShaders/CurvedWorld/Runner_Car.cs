/*
 * Moves a traffic car along the shared direction at the manager's speed times its own random
 * factor, and has the manager destroy it below y -10.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	[AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
	public class Runner_Car : MonoBehaviour 
	{
		Rigidbody rigidBody;
		
		public float speed = 1;

		void Start()
		{
			rigidBody = GetComponent<Rigidbody>();
			// The integer Random.Range gives a whole-number z from 140 to 239.
			transform.position = new Vector3(Random.Range(-3.5f, 3.5f), 1 , Random.Range(140, 240));
			
			speed = Random.Range(2.0f, 6.0f);
		}

		void FixedUpdate()
		{
			rigidBody.MovePosition (transform.position + Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime * speed);
			
			if(transform.position.y < -10)
			Runner_SceneManager.get.DestroyCar(this);
		}
	}
}
