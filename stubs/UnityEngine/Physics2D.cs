// Engine stand-in (not the engine): the project's 2D physics settings.
namespace UnityEngine;

public static class Physics2D {
	public static Vector2 gravity = new Vector2(0f, -9.81f);
}
