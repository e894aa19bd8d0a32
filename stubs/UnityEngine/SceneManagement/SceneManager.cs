// Engine stand-in (not the engine): a scene load takes effect at the end of the frame; the host
// builds the scenes by name.
namespace UnityEngine.SceneManagement;

public static class SceneManager {
	public static void LoadScene(string sceneName) {
		EngineHost._sceneToLoad = sceneName;
	}

	public static Scene GetActiveScene() {
		return new Scene { name = EngineHost._activeScene };
	}
}
