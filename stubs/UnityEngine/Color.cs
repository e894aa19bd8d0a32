// Engine stand-in (not the engine): a plain RGBA colour.
namespace UnityEngine;

public struct Color {
	public float r;
	public float g;
	public float b;
	public float a;

	public static Color black = new Color(0f, 0f, 0f);
	public static Color white = new Color(1f, 1f, 1f);

	public Color(float r, float g, float b, float a = 1f) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static bool operator ==(Color lhs, Color rhs) {
		return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
	}

	public static bool operator !=(Color lhs, Color rhs) {
		return !(lhs == rhs);
	}
}
