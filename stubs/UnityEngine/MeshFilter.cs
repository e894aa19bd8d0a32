// Engine stand-in (not the engine): holds the mesh an object draws.
namespace UnityEngine;

public class MeshFilter : Component {
	public Mesh mesh;
}
