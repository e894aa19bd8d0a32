using UnityEngine;

/// <summary>
/// A message shown at game over.
/// </summary>
public class Notification : MonoBehaviour {
	/// <summary>
	/// Importance: 0 shows nothing, 5 and up plays the notification sound.
	/// </summary>
	public int Weight;
}
