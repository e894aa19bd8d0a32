// Engine stand-in (not the engine): the box collider; Collider2D holds the box.
namespace UnityEngine;

public class BoxCollider2D : Collider2D {
}
