// Engine stand-in (not the engine): a texture that reads pixels back and encodes them as a real PNG.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine;

public class Texture2D : Object {
	private int _width;
	private int _height;
	private Color[] _pixels;

	public Texture2D(int width, int height) {
		_width = width;
		_height = height;
		_pixels = new Color[width * height];
	}

	/// <summary>
	/// Copies the source rectangle of the active render texture to the destination point.
	/// </summary>
	public void ReadPixels(Rect source, int destX, int destY) {
		RenderTexture from = RenderTexture.active;
		for(int y = 0; y < (int)source.height; y++) {
			Array.Copy(from._pixels, ((int)source.y + y) * from._width + (int)source.x, _pixels, (destY + y) * _width + destX, (int)source.width);
		}
	}

	public byte[] EncodeToPNG() {
		byte[] rgb = new byte[_width * _height * 3];
		for(int i = 0; i < _pixels.Length; i++) {
			rgb[i * 3] = (byte)(Mathf.Clamp01(_pixels[i].r) * 255f);
			rgb[i * 3 + 1] = (byte)(Mathf.Clamp01(_pixels[i].g) * 255f);
			rgb[i * 3 + 2] = (byte)(Mathf.Clamp01(_pixels[i].b) * 255f);
		}
		MemoryStream png = new MemoryStream();
		new ImageWriter().WritePng(rgb, _width, _height, ColorComponents.RedGreenBlue, png);
		return png.ToArray();
	}
}
