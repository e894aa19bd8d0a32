using UnityEngine;

/// <summary>
/// An AudioSource on its own object, playing one of its clips, picked at random on each play.
/// </summary>
public class Sound : MonoBehaviour {
	private AudioSource _audioSource;
	private AudioClip[] _clips;
	private bool _oneShot;

	public float Volume {
		set {
			_audioSource.volume = value;
		}
	}

	public float Pitch {
		set {
			_audioSource.pitch = value;
		}
	}

	public bool Loop {
		set {
			_audioSource.loop = value;
		}
	}

	public static Sound Create(AudioClip clip) {
		return Create(new AudioClip[] { clip });
	}

	public static Sound Create(AudioClip[] clips) {
		Sound sound = new GameObject("Sound").AddComponent<Sound>();
		sound._clips = clips;
		return sound;
	}

	public static void CreateAndPlayOneShot(AudioClip clip) {
		CreateAndPlayOneShot(1f, 1f, clip);
	}

	/// <summary>
	/// The sound removes itself once its clip has played.
	/// </summary>
	public static void CreateAndPlayOneShot(float volume, float pitch, AudioClip clip) {
		Sound sound = Create(clip);
		sound._oneShot = true;
		sound.Volume = volume;
		sound.Pitch = pitch;
		sound.Play();
	}

	public void Play() {
		_audioSource.clip = _clips[Random.Range(0, _clips.Length)];
		_audioSource.Play();
	}

	public void Stop() {
		_audioSource.Stop();
	}

	private void Awake() {
		_audioSource = gameObject.AddComponent<AudioSource>();
	}

	private void Update() {
		if(_oneShot && !_audioSource.isPlaying) {
			Destroy(gameObject);
		}
	}
}
