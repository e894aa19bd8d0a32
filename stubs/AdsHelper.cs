// Stand-in for the ad service (not the service): ads are on until they are bought off, which is kept
// in PlayerPrefs; a fetch with ads on makes an interstitial available, and showing one prints it.
using System;
using UnityEngine;

public static class AdsHelper {
	private static bool _interstitialAdAvailable;

	public static event Action InterstitialAdClosed;
	public static event Action InterstitialAdShowFailed;

	public static bool IsAdsEnabled {
		get {
			return PlayerPrefs.GetInt("ADSENABLED", 1) > 0;
		}
		set {
			PlayerPrefs.SetInt("ADSENABLED", value ? 1 : 0);
		}
	}

	public static bool IsInterstitialAdAvailable {
		get {
			return _interstitialAdAvailable;
		}
	}

	public static void InitializeWithManualFetching(string appKey) {
		Debug.Log("Ads: initialized");
	}

	public static void FetchInterstitialAdIfNeeded() {
		_interstitialAdAvailable = IsAdsEnabled;
	}

	public static void FetchIncentivizedAdIfNeeded() {
	}

	public static void ShowInterstitialAdIfAvailable() {
		if(!_interstitialAdAvailable) {
			InterstitialAdShowFailed?.Invoke();
			return;
		}
		_interstitialAdAvailable = false;
		Debug.Log("Ads: interstitial shown");
		InterstitialAdClosed?.Invoke();
	}

	public static void ShowBannerAdBottomIfNeeded() {
		if(IsAdsEnabled) {
			Debug.Log("Ads: banner shown at the bottom");
		}
	}
}
