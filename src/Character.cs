using UnityEngine;

/// <summary>
/// Sits on each character prefab. A start character is never locked; the others stay locked until
/// Unlock, which is kept in PlayerPrefs under SaveKey.
/// </summary>
public class Character : MonoBehaviour {
	public enum UnlockType {
		Start,
		Unlockable,
		Facebook
	}

	public string DisplayName;
	public string SaveKey;
	public int Order;
	public UnlockType CharacterUnlockType = UnlockType.Start;

	public bool IsLocked {
		get {
			return CharacterUnlockType != UnlockType.Start && PlayerPrefs.GetInt(SaveKey, 0) == 0;
		}
	}

	public void Unlock() {
		PlayerPrefs.SetInt(SaveKey, 1);
	}
}
