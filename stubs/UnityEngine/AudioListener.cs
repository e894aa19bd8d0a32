// Engine stand-in (not the engine): the master volume.
namespace UnityEngine;

public static class AudioListener {
	public static float volume = 1f;
}
