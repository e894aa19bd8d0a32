// Engine stand-in (not the engine): every collider is a box, scaled by its own object's scale.
namespace UnityEngine;

public class Collider2D : Behaviour {
	public Vector2 offset;
	public Vector2 size = new Vector2(1f, 1f);

	internal bool Overlaps(Collider2D other) {
		Vector3 a = Centre();
		Vector3 b = other.Centre();
		return Mathf.Abs(a.x - b.x) * 2f < Extent(0) + other.Extent(0) && Mathf.Abs(a.y - b.y) * 2f < Extent(1) + other.Extent(1);
	}

	private Vector3 Centre() {
		return transform.position + new Vector3(offset.x * transform.localScale.x, offset.y * transform.localScale.y);
	}

	private float Extent(int axis) {
		return axis == 0 ? Mathf.Abs(size.x * transform.localScale.x) : Mathf.Abs(size.y * transform.localScale.y);
	}
}
