// Engine stand-in (not the engine): marks an object whose colliders get trigger messages; it moves
// nothing itself.
namespace UnityEngine;

public class Rigidbody2D : Component {
	public bool isKinematic;
	public RigidbodyConstraints2D constraints;
	public float drag;
	public float gravityScale = 1f;
}
