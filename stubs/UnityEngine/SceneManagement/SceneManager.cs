// Stand-in for UnityEngine.SceneManagement (Unity engine): SceneManager, Scene and LoadSceneMode.
// Scenes are the builder methods registered with Runner.RegisterScene.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

		public string name { get; }
		public int buildIndex { get; }
		/// <summary>
		/// Any scene with a name counts as loaded in this stub, whereas in Unity a valid scene can
		/// still be loading or unloaded.
		/// </summary>
		public bool isLoaded { get { return name != null; } }
		public bool IsValid() { return name != null; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings { get { return Runner.SceneCount; } }

		public static Scene GetActiveScene() { return Runner.ActiveScene; }

		// As in Unity, the load happens at the end of the frame (at once when called between frames).
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Runner.LoadScene(sceneName, -1, mode == LoadSceneMode.Additive); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Runner.LoadScene(null, sceneBuildIndex, mode == LoadSceneMode.Additive); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Runner.LoadScene(sceneName, -1, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Runner.LoadScene(null, sceneBuildIndex, mode == LoadSceneMode.Additive); }
	}
}
