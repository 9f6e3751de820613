// Stand-in for the engine's scene manager: a load takes effect at the end of the frame.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }
		public static void LoadScene(string name, LoadSceneMode mode)
		{
			Engine.pendingLoads.Add(new KeyValuePair<string, bool>(name, mode == LoadSceneMode.Additive));
		}
	}
}
