// Engine stand-in (not the engine): random numbers.
namespace UnityEngine;

public static class Random {
	private static System.Random _random = new System.Random();

	public static float value {
		get {
			return (float)_random.NextDouble();
		}
	}

	public static float Range(float min, float max) {
		return min + (max - min) * value;
	}

	/// <summary>
	/// The maximum is exclusive, as in the engine.
	/// </summary>
	public static int Range(int min, int max) {
		return _random.Next(min, max);
	}
}
