// Engine stand-in (not the engine): frame time; the host runs frames of 1/60 s.
namespace UnityEngine;

public static class Time {
	public static float deltaTime = 1f / 60f;
	public static float time;
}
