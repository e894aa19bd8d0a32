using System;
using UnityEngine;

/// <summary>
/// The player's coins, and how many were ever picked up one by one; both kept in PlayerPrefs.
/// </summary>
public static class Coins {
	public static event Action Changed;

	public static int Value {
		get {
			return PlayerPrefs.GetInt("COINS", 0);
		}
		set {
			PlayerPrefs.SetInt("COINS", value);
			if(Changed != null) {
				Changed();
			}
		}
	}

	public static int TotalSingleCoinsCollected {
		get {
			return PlayerPrefs.GetInt("TOTALSINGLECOINSCOLLECTED", 0);
		}
		set {
			PlayerPrefs.SetInt("TOTALSINGLECOINSCOLLECTED", value);
		}
	}
}
