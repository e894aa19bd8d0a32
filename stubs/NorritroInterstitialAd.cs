// Stand-in for the self-promotion ad service (not the service): loading is at once, and showing
// prints the ad.
using System;
using UnityEngine;

public static class NorritroInterstitialAd {
	public static event Action Loaded;

	public static void Load(string appId) {
		Loaded?.Invoke();
	}

	public static void Show() {
		Debug.Log("Self-promotion ad shown");
	}
}
