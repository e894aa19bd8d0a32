using UnityEngine;

/// <summary>
/// Rocks its object's local rotation back and forth, up to maxDistance degrees on each axis, and
/// leaves it upright when removed, even if it rocked once more in the frame it was destroyed.
/// </summary>
public class RotationSway : MonoBehaviour {
	public Vector3 maxDistance;
	public float speed = 1f;

	private float _time;

	private void Update() {
		_time += Time.deltaTime;
		transform.localRotation = Quaternion.Euler(maxDistance * Mathf.Sin(_time * speed));
	}

	private void OnDestroy() {
		transform.localRotation = Quaternion.identity;
	}
}
