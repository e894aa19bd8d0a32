// Stand-in for the analytics service (not the service): prints each event it would send.
using UnityEngine;

namespace GameAnalyticsSDK;

public static class GameAnalytics {
	public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) {
		Debug.Log("Analytics: " + progressionStatus + " " + progression01);
	}

	public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score) {
		Debug.Log("Analytics: " + progressionStatus + " " + progression01 + ", score " + score);
	}
}
