// Engine stand-in (not the engine): a texture a camera renders into.
namespace UnityEngine;

public class RenderTexture : Object {
	public static RenderTexture active;

	internal int _width;
	internal Color[] _pixels;

	public RenderTexture(int width, int height, int depth) {
		_width = width;
		_pixels = new Color[width * height];
	}
}
