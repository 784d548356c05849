// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are the builders registered with EngineHost).
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
		public string name { get; }
		public int buildIndex { get; }
		public bool IsValid() { return buildIndex >= 0; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(EngineHost.ActiveSceneName, EngineHost.s_ActiveScene); }
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(EngineHost.SceneName(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.LoadSceneAsync(sceneName); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineHost.LoadSceneAsync(EngineHost.SceneName(sceneBuildIndex)); }
	}
}
