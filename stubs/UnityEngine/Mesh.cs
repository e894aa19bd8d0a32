// Engine stand-in (not the engine): mesh data; the renderer is not rebuilt, so bounds and normals
// are not computed.
namespace UnityEngine;

public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];
	public int[] triangles = new int[0];
	public Color[] colors = new Color[0];
	public Vector2[] uv = new Vector2[0];

	public void Clear() {
		vertices = new Vector3[0];
		triangles = new int[0];
		colors = new Color[0];
		uv = new Vector2[0];
	}

	public void RecalculateBounds() {
	}

	public void RecalculateNormals() {
	}
}
