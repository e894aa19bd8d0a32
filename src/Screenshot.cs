using System.IO;
using UnityEngine;

public static class Screenshot {
	/// <summary>
	/// Renders the camera into a texture of that size and writes it as PNG to Globals.ImageSharePath.
	/// </summary>
	public static void Capture(int width, int height, Camera camera) {
		RenderTexture renderTexture = new RenderTexture(width, height, 24);
		camera.targetTexture = renderTexture;
		camera.Render();
		RenderTexture.active = renderTexture;
		Texture2D texture = new Texture2D(width, height);
		texture.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		camera.targetTexture = null;
		RenderTexture.active = null;
		File.WriteAllBytes(Globals.ImageSharePath, texture.EncodeToPNG());
	}
}
