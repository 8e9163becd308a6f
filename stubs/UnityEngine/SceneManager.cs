// Stand-in for the engine's scene manager: a load takes effect at the end of the frame, and the last one asked for wins.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}

		public static void LoadSceneAsync(string sceneName) {
			Engine.nextScene = sceneName;
		}
	}
}
