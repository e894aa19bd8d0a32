// Engine stand-in (not the engine): audio is a blank named placeholder with a length.
namespace UnityEngine;

public class AudioClip : Object {
	public float length;

	public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
		return new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}
}
