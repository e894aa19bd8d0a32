// Engine stand-in (not the engine): an orthographic camera. The renderer is not rebuilt: rendering
// into a texture paints the background colour.
using System;

namespace UnityEngine;

public class Camera : Behaviour {
	public Color backgroundColor;
	public float orthographicSize = 5f;
	public RenderTexture targetTexture;

	/// <summary>
	/// The first active camera tagged "MainCamera".
	/// </summary>
	public static Camera main {
		get {
			return Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera");
		}
	}

	public float aspect {
		get {
			return (float)Screen.width / Screen.height;
		}
	}

	public void Render() {
		Array.Fill(targetTexture._pixels, backgroundColor);
	}
}
