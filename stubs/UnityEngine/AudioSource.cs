// Engine stand-in (not the engine): the audio device is not there, so playing prints what would be
// heard, at its volume after the listener's.
using System.Globalization;

namespace UnityEngine;

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume = 1f;
	public float pitch = 1f;
	public bool loop;

	private bool _playing;
	private float _end;

	public bool isPlaying {
		get {
			return _playing && (loop || Time.time < _end);
		}
	}

	public void Play() {
		_playing = true;
		_end = Time.time + clip.length / pitch;
		Debug.Log("Heard: " + clip.name + " at volume " + (volume * AudioListener.volume).ToString("0.##", CultureInfo.InvariantCulture));
	}

	public void Stop() {
		_playing = false;
	}
}
