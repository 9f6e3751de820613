using UnityEngine;
using VacuumShaders.CurvedWorld;

namespace Host
{
	/// <summary>The curved-world Runner demo: the camera with its bend controller, Runner_SceneManager,
	/// and its road piece and car prefabs.</summary>
	public static partial class Scenes
	{
		static partial void RegisterRunner()
		{
			Engine.RegisterScene("Runner", BuildRunner);
		}

		static void BuildRunner()
		{
			GameObject cam = Obj("Main Camera", null, 0, 5, -12);
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			Add<AudioListener>(cam);
			Add<CurvedWorld_Controller>(cam)._V_CW_Bend_X = 2;

			Runner_SceneManager manager = Add<Runner_SceneManager>(Obj("SceneManager"));
			// A road piece: a flat box whose top is at y = 0, as long as the manager's chunkSize.
			GameObject chunk = Obj("Chunk");
			Add<Runner_Chunk>(chunk);
			Add<MeshRenderer>(chunk);
			BoxCollider ground = Add<BoxCollider>(chunk);
			ground.size = new Vector3(12, 1, manager.chunkSize);
			ground.center = new Vector3(0, -0.5f, 0);
			manager.chunkPrefabs = new[] { Prefab(chunk) };

			// A car: a body that drives on the road under gravity; it picks its lane and place itself.
			GameObject car = Obj("Car");
			Add<Runner_Car>(car);
			Add<Rigidbody>(car);
			Add<MeshRenderer>(car);
			Add<BoxCollider>(car).size = new Vector3(2, 2, 4);
			manager.carPrefabs = new[] { Prefab(car) };
		}
	}
}
