// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are the builders registered with EngineHost).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(EngineHost.ActiveSceneName); }
	}
}
