// Stand-in for the Curved World runner demo's scene manager: the spawner that lays the road pieces and cars and takes them back.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	/// <summary>
	/// Lays chunkCount road pieces end to end along z from chunkPrefabs, and keeps carCount cars
	/// from carPrefabs. A piece handed back is moved to the far end of the row, so the road never
	/// runs out; a car handed back is destroyed and a new one spawned.
	/// </summary>
	public class Runner_SceneManager : MonoBehaviour
	{
		static public Runner_SceneManager get;

		// Everything moves towards -z, where the pieces are handed back.
		static public Vector3 moveVector = new Vector3(0, 0, -1);

		public float speed = 10;

		public GameObject[] chunkPrefabs;
		public int chunkCount = 6;
		public float chunkSize = 60;

		public GameObject[] carPrefabs;
		public int carCount = 5;

		int chunksInRow;

		void Awake()
		{
			get = this;
		}

		void Start()
		{
			if (chunkPrefabs != null && chunkPrefabs.Length > 0)
			{
				// The first piece starts one length behind the origin.
				for (int i = 0; i < chunkCount; i++)
				{
					GameObject prefab = chunkPrefabs[i % chunkPrefabs.Length];
					if (prefab == null)
						continue;
					Instantiate(prefab, new Vector3(0, 0, chunkSize * (chunksInRow - 1)), Quaternion.identity);
					chunksInRow++;
				}
			}
			for (int i = 0; i < carCount; i++)
				SpawnCar();
		}

		/// <summary>
		/// Moves the piece a whole row length ahead, just past the farthest piece.
		/// </summary>
		public void DestroyChunk(Runner_Chunk chunk)
		{
			// Pieces placed by the scene rather than spawned here count as a row of chunkCount.
			int rowLength = chunksInRow > 0 ? chunksInRow : chunkCount;
			Vector3 position = chunk.transform.position;
			chunk.transform.position = new Vector3(position.x, position.y, position.z + chunkSize * rowLength);
		}

		public void DestroyCar(Runner_Car car)
		{
			Destroy(car.gameObject);
			SpawnCar();
		}

		/// <summary>
		/// The car picks its own lane, distance and speed in its Start.
		/// </summary>
		void SpawnCar()
		{
			if (carPrefabs == null || carPrefabs.Length == 0)
				return;
			GameObject prefab = carPrefabs[Random.Range(0, carPrefabs.Length)];
			if (prefab != null)
				Instantiate(prefab, Vector3.zero, Quaternion.identity);
		}
	}
}
