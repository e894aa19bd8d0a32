// Engine stand-in (not the engine): the pointer as the host drives it.
namespace UnityEngine;

public static class Input {
	public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);

	internal static bool _down;
	internal static bool _held;

	public static bool GetMouseButtonDown(int button) {
		return button == 0 && _down;
	}

	public static bool GetMouseButton(int button) {
		return button == 0 && _held;
	}
}
