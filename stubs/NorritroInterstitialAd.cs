// Stand-in for the self-promotion ad service (not the service): loading is at once unless a test
// holds it, and showing prints the ad.
using System;
using UnityEngine;

public static class NorritroInterstitialAd {
	public static event Action Loaded;

	/// <summary>
	/// Set by a test's own call: the load then ends only at FinishLoadForTest, as a slow one would.
	/// </summary>
	internal static bool LoadHeldForTest;

	public static void Load(string appId) {
		if(!LoadHeldForTest) {
			Loaded?.Invoke();
		}
	}

	internal static void FinishLoadForTest() {
		LoadHeldForTest = false;
		Loaded?.Invoke();
	}

	public static void Show() {
		Debug.Log("Self-promotion ad shown");
	}
}
