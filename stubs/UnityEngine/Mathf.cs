// Engine stand-in (not the engine): float maths.
using System;

namespace UnityEngine;

public static class Mathf {
	public const float PI = (float)Math.PI;

	public static float Sin(float f) {
		return (float)Math.Sin(f);
	}

	public static float Cos(float f) {
		return (float)Math.Cos(f);
	}

	public static float Abs(float f) {
		return Math.Abs(f);
	}

	public static float Clamp(float value, float min, float max) {
		return Math.Clamp(value, min, max);
	}

	public static float Clamp01(float value) {
		return Math.Clamp(value, 0f, 1f);
	}

	public static float Lerp(float a, float b, float t) {
		return a + (b - a) * Clamp01(t);
	}

	public static int RoundToInt(float f) {
		return (int)Math.Round(f);
	}
}
