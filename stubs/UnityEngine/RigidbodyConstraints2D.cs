// Engine stand-in (not the engine).
namespace UnityEngine;

public enum RigidbodyConstraints2D {
	FreezeRotation = 4
}
