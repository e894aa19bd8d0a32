using UnityEngine;

/// <summary>
/// Shakes an object's position for a while, then puts it back and removes itself.
/// </summary>
public class ShakeObject : MonoBehaviour {
	private float _timeLeft;
	private float _strength;
	private Vector3 _offset;

	public static void Create(GameObject target, float seconds, float strength) {
		ShakeObject shake = target.AddComponent<ShakeObject>();
		shake._timeLeft = seconds;
		shake._strength = strength;
	}

	private void Update() {
		// Only the shake's own offset is taken back, so a move made by anything else stays.
		transform.position -= _offset;
		_offset = Vector3.zero;
		_timeLeft -= Time.deltaTime;
		if(_timeLeft <= 0f) {
			Destroy(this);
			return;
		}
		_offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * _strength;
		transform.position += _offset;
	}
}
