// Engine stand-in (not the engine): holds the material a mesh would be drawn with.
namespace UnityEngine;

public class MeshRenderer : Component {
	public Material sharedMaterial;
}
