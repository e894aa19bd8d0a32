using UnityEngine;

public class Coin : MonoBehaviour {
	private bool _collected;

	/// <summary>
	/// Counts once, however many triggers arrive before the coin is gone.
	/// </summary>
	public void Collect() {
		if(_collected) {
			return;
		}
		_collected = true;
		Coins.TotalSingleCoinsCollected++;
		Coins.Value++;
		Destroy(gameObject);
	}
}
