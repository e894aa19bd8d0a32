// Engine stand-in (not the engine): the size of the screen in pixels.
namespace UnityEngine;

public static class Screen {
	public static int width = 720;
	public static int height = 1280;
}
