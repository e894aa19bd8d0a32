// Engine stand-in (not the engine): a loaded scene.
namespace UnityEngine.SceneManagement;

public struct Scene {
	public string name;
}
