/*
 * Holds app-wide constants and static state: a lazily built CharacterSystem shared by all scenes,
 * counters for score sharing and interstitial pacing, and three settings stored in PlayerPrefs
 * that persist between launches.
 */
using UnityEngine;

public class Globals {
	public const string APP_HASHTAG = "#HoppyHoop";
	public const string HEYZAP_PUBLISHER_ID = "YOUR_HEYZAP_PUBLISHER_ID";
	public const string FACEBOOK_PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";
	public const string APP_URL = "https://play.google.com/store/apps/details?id=com.example.hoppyhoop";
	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public static string ImageSharePath = Application.persistentDataPath + "/screenshot.png";
	public static float PreviousScoreToHighScorePercentage = 0f;
	public static int ScoreToShare = 0;
	public static int InterstitialAdStepCount = 0;
	public static int ShowInterstitialAdOnStepCount = 5;

	private static CharacterSystem _characterSystem = null;

	/// <summary>
	/// Built on first access by loading the characters under the Resources path "Characters". An
	/// invalid start character is only logged; the instance is still cached and returned.
	/// </summary>
	public static CharacterSystem CharacterSystem {
		get {
			if(_characterSystem == null) {
				_characterSystem = new CharacterSystem();
				_characterSystem.AddAllCharactersFromResources("Characters");
				if(!_characterSystem.HasValidStartCharacter) {
					Debug.LogError("Character system does not have a valid start character.");
				}
			}
			return _characterSystem;
		}
	}

	public static bool IsAudioMuted {
		get {
			// Stored as an int, and any value above 0 means muted. A missing key reads as 0, which
			// means not muted.
			return PlayerPrefs.GetInt("GAMEMUTED", 0) > 0;
		}
		set {
			PlayerPrefs.SetInt("GAMEMUTED", value ? 1 : 0);
		}
	}

	public static int TotalGamesPlayed {
		get {
			return PlayerPrefs.GetInt("TOTALGAMESPLAYED", 0);
		}
		set {
			PlayerPrefs.SetInt("TOTALGAMESPLAYED", value);
		}
	}

	public static int AppLaunchCount {
		get {
			return PlayerPrefs.GetInt("APPLAUNCHCOUNT", 0);
		}
		set {
			PlayerPrefs.SetInt("APPLAUNCHCOUNT", value);
		}
	}
}
