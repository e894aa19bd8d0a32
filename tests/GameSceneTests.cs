/*
 * Plays the game scene through Session's commands and checks its rules: tapping to start, restart
 * and game over, coin pickup and the coins label, a theme change every five points, the game-over
 * highscore and notification, the remove-ads purchase, and the interstitial step count.
 * ScorePoints earns points by tapping only when a ring is within jumping range.
 */
using UnityEngine;
using Xunit;

public class GameSceneTests {
	[Fact]
	public void ATapStartsPlayTapsDuringPlayDoNotRestartAndATapAtGameOverDoes() {
		string menu = Session.Launch() + Session.Play("look");
		Assert.Contains("Scene: GameScene", menu);
		Assert.Contains("TapToPlay: TAP TO PLAY", menu);

		// The second tap comes 0.5 s into play and must not restart the game.
		string play = Session.Play("tap", "wait 0.5", "tap", "wait 0.3", "look");
		Assert.Contains("Analytics: Start Normal Gameplay", play);
		Assert.DoesNotContain("TapToPlay", play);
		Assert.DoesNotContain("restart", play);

		Assert.Contains("GameOverLabel: GAME OVER", Session.Play("wait 6", "look"));
		Assert.Contains("Heard: restart", Session.Play("tap", "wait 0.1"));
		string restarted = Session.Play("look");
		Assert.Contains("TapToPlay: TAP TO PLAY", restarted);
		Assert.DoesNotContain("GAME OVER", restarted);
	}

	[Fact]
	public void CoinsPickedUpRaiseTheLabelAndTheLabelHidesWhenNoUnlockableCharacterIsLocked() {
		Session.Launch();
		// With 999 coins, a coin placed just ahead of the player and picked up shows 1,000 with a
		// thousands separator; the destroyed coin compares equal to null.
		Coins.Value = 999;
		GameObject coin = Object.Instantiate(Object.FindObjectsOfType<GameHandler>()[0].CoinPrefab);
		coin.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(1f, 0.3f, 0f);
		Assert.Contains("CoinsLabel: 1,000", Session.Play("wait 0.5", "look"));
		Assert.True(coin == null);
		Assert.Equal(1, Coins.TotalSingleCoinsCollected);

		Assert.Contains("CoinsLabel: 1,000", Session.Play("load GameScene", "wait 0.1", "look"));
		// After Flapper, ROLLER is the only locked Unlockable character, so unlocking the first
		// one leaves none, and the label hides.
		Globals.CharacterSystem.GetLockedCharactersWithUnlockTypes(Character.UnlockType.Unlockable)[0].Unlock();
		Assert.DoesNotContain("CoinsLabel", Session.Play("load GameScene", "wait 0.1", "look"));
	}

	[Fact]
	public void EveryFifthPointChangesTheBackgroundFloorAndRingColours() {
		Session.Launch();
		Session.Play("tap");
		Session.ScorePoints(4);
		Assert.Equal(Scenes.Themes[0].BackgroundColor, Camera.main.backgroundColor);

		// ScorePoints continues from the current score, so this call adds a fifth point after four
		// left theme 0 in place.
		Session.ScorePoints(5);
		Assert.Equal(Scenes.Themes[1].BackgroundColor, Camera.main.backgroundColor);
		Assert.Equal(Scenes.Themes[1].FloorColor, GameObject.Find("Floor").GetComponent<SpriteRenderer>().color);
		Assert.All(Object.FindObjectsOfType<Ring>(), ring => Assert.Equal(Scenes.Themes[1].ObjectColor, ring.Color));
	}

	[Fact]
	public void GameOverShowsTheHighscoreAndTheWeightiestNotificationWithItsOneShotSound() {
		// beforeLaunch runs after Launch clears the settings, so this highscore of 7 is kept, and
		// a score of 1 leaves the best at 7.
		Session.Launch(() => PlayerPrefs.SetInt("HIGHSCORE", 7));
		Session.Play("tap");
		Session.ScorePoints(1);
		string gameOver = Session.Play("wait 6", "look");
		Assert.Contains("BestScoreLabel: BEST 7", gameOver);
		Assert.Contains("NotificationText: KEEP GOING!", gameOver);
		Assert.Contains("Heard: notification", gameOver);
		Assert.DoesNotContain("NICE TRY!", gameOver);
		Assert.DoesNotContain("Heard: gameover", gameOver);
		// No AudioSource may still hold the notification clip, because it was played as a
		// one-shot.
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), source => source.clip != null && source.clip.name == "notification");
	}

	[Fact]
	public void RemoveAdsBuysNothingUnpaidAndTurnsAdsOffOncePaid() {
		Session.Launch();
		Assert.Contains("did not go through", Session.Play("removeads", "restore"));
		Assert.True(AdsHelper.IsAdsEnabled);

		// Marking the product paid lets removeads turn ads off; restore then turns them off again
		// after they are forced back on.
		SimpleIAP.MarkPaidForTest(IAPHandler.IAP_REMOVE_ADS);
		Session.Play("removeads");
		Assert.False(AdsHelper.IsAdsEnabled);
		AdsHelper.IsAdsEnabled = true;
		Session.Play("restore");
		Assert.False(AdsHelper.IsAdsEnabled);
	}

	[Fact]
	public void FromTheSeventhGameOverEachAddsAStepAndTheFifthStepShowsTheInterstitialWithAdsOn() {
		// Five games are already counted, so the first game over is the sixth and adds no step,
		// and the next game over, the seventh, adds one.
		Session.Launch(() => Globals.TotalGamesPlayed = 5);
		Globals.InterstitialAdStepCount = 0;
		Session.Play("tap", "wait 6");
		Assert.Equal(0, Globals.InterstitialAdStepCount);
		Session.Play("tap", "wait 0.1", "tap", "wait 6");
		Assert.Equal(1, Globals.InterstitialAdStepCount);

		Globals.InterstitialAdStepCount = 4;
		// From 4, the fifth step shows the interstitial and resets the count to 0.
		Assert.Contains("Ads: interstitial shown", Session.Play("tap", "wait 0.1", "tap", "wait 6"));
		Assert.Equal(0, Globals.InterstitialAdStepCount);

		Globals.InterstitialAdStepCount = 4;
		AdsHelper.IsAdsEnabled = false;
		// With ads off, the count still reaches 5, but nothing is shown and it is not reset.
		Assert.DoesNotContain("interstitial", Session.Play("tap", "wait 0.1", "tap", "wait 6"));
		Assert.Equal(5, Globals.InterstitialAdStepCount);
	}
}
