// Stand-in for the sign-in, leaderboard and page service (not the service): prints what it would do.
using UnityEngine;

public static class SimpleSocial {
	public static void SignIn() {
		Debug.Log("Social: sign-in");
	}

	public static void SubmitScore(int score, string leaderboardId) {
		Debug.Log("Social: score " + score + " submitted to " + leaderboardId);
	}

	public static void OpenFacebookPage(string pageId, string pageName) {
		Debug.Log("Social: opens page " + pageName);
	}
}
