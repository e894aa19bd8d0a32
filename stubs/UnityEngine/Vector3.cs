// Engine stand-in (not the engine): a plain 3D vector.
namespace UnityEngine;

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public static Vector3 zero = new Vector3(0f, 0f, 0f);
	public static Vector3 one = new Vector3(1f, 1f, 1f);

	public Vector3(float x, float y, float z = 0f) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static Vector3 operator *(Vector3 a, float d) {
		return new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>
	/// Each component must match exactly here; Unity's == also treats vectors within about 1e-5 of
	/// each other as equal.
	/// </summary>
	public static bool operator ==(Vector3 a, Vector3 b) {
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}

	public static bool operator !=(Vector3 a, Vector3 b) {
		return !(a == b);
	}

	public static implicit operator Vector3(Vector2 v) {
		return new Vector3(v.x, v.y, 0f);
	}

	public override string ToString() {
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}
}
