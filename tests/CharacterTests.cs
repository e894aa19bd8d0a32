/*
 * Drives the game in this process through Session and checks the printed "look" output and the
 * live objects. The tests cover which character spawns and how high it jumps, which characters
 * start unlocked and how an unlock is saved, what survives a relaunch of the separate example
 * process, and how the character screen browses, locks, selects and unlocks through Facebook.
 * Their numbers agree: two of four characters start unlocked, the Facebook one is FLAPPER, and
 * ROLLER stays locked.
 */
using System;
using UnityEngine;
using Xunit;

public class CharacterTests {
	[Fact]
	public void TheGameSpawnsTheChosenCharacterWithItsJumpAndForTheRandomEntryAnUnlockedOne() {
		Session.Launch();
		Assert.Contains("Player Hopper at", Session.Play("look"));
		// Hopper's peak is measured first, as the baseline Springer's jump must beat by more than
		// 0.5.
		float hopperJump = JumpHeight();

		Session.Play("load CharacterScene", "wait 0.5", "drag -320", "wait 0.5", "press Select", "wait 0.1");
		Assert.Contains("Player Springer at", Session.Play("look"));
		Assert.True(JumpHeight() > hopperJump + 0.5f);

		// Dragging 640 the other way lands on the random entry; only Hopper and Springer are
		// unlocked at this point, so the spawn must be one of them.
		Session.Play("load CharacterScene", "wait 0.5", "drag 640", "wait 0.5", "press Select", "wait 0.1");
		Assert.Matches("Player (Hopper|Springer) at", Session.Play("look"));
	}

	[Fact]
	public void OnlyStartCharactersBeginUnlockedAndAnUnlockIsKeptByItsSaveKey() {
		Session.Launch();
		CharacterSystem characters = Globals.CharacterSystem;
		Assert.Equal(new[] { "HOPPER", "SPRINGER" }, characters.GetUnlockedCharacters().ConvertAll(c => c.DisplayName));

		// Exactly one locked character has the Facebook type; unlocking it saves 1 under its key,
		// leaving ROLLER the only locked one of the Unlockable and Facebook types.
		Assert.Single(characters.GetLockedCharactersWithUnlockTypes(Character.UnlockType.Facebook)).Unlock();
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER-FLAPPER"));
		Assert.Equal("CHARACTER-ROLLER", Assert.Single(characters.GetLockedCharactersWithUnlockTypes(Character.UnlockType.Unlockable, Character.UnlockType.Facebook)).SaveKey);
	}

	[Fact]
	public void TheChoiceOfCharacterAndTheAdsStayAfterARestart() {
		// Both runs are separate processes, so Springer and the ads state can reach the second run
		// only through saved settings.
		PlayerPrefs.DeleteAll();
		Assert.Contains("did not go through", Session.RunExample("wait 3\nremoveads\nload CharacterScene\nwait 0.5\ndrag -320\nwait 0.5\npress Select\nwait 0.1\n"));
		string relaunch = Session.RunExample("wait 3\nlook\n");
		Assert.Contains("Self-promotion ad shown", relaunch);
		Assert.Contains("Player Springer at", relaunch);

		// A self-promotion ad that loads only after the game scene has opened is not shown in play.
		Session.Launch(() => {
			Globals.AppLaunchCount = 1;
			NorritroInterstitialAd.LoadHeldForTest = true;
		});
		// Launch has already waited into the game scene, so the held load finishes late, and
		// Printed captures only what that finish prints.
		Assert.DoesNotContain("Self-promotion ad shown", Session.Printed(NorritroInterstitialAd.FinishLoadForTest));
	}

	[Fact]
	public void BrowsingFocusesAndSwaysTheCurrentCharacterAndOnlyAnUnlockedOneCanBeSelected() {
		Session.Launch();
		string screen = Session.Play("load CharacterScene", "wait 0.5", "look");
		Assert.Contains("NameLabel: HOPPER", screen);
		Assert.Contains("AmountLabel: 2 / 4", screen);
		Assert.Contains("Select: SELECT", screen);

		// The press starts on Close and is held while the pointer moves 64 left on each of ten
		// frames; the focus stays on Hopper mid-drag, and the release closes the screen with
		// Hopper still chosen.
		EngineHost.Press(GameObject.Find("Close"));
		for(int i = 0; i < 10; i++) {
			EngineHost.MovePointer(-64f);
			EngineHost.Frame();
		}
		Assert.Contains("NameLabel: HOPPER", Session.Play("look"));
		EngineHost.Release();
		Assert.Contains("Player Hopper at", Session.Play("wait 0.1", "look"));

		// Two entries on (-640) is a locked character: its name shows as "...", Locked replaces
		// Select, and pressing it leaves the screen open.
		string locked = Session.Play("load CharacterScene", "wait 0.5", "drag -640", "wait 0.5", "press Locked", "wait 0.2", "look");
		Assert.Contains("Heard: scroll", locked);
		Assert.Contains("NameLabel: ...", locked);
		Assert.Contains("Locked: LOCKED", locked);
		Assert.DoesNotContain("Select: SELECT", locked);
		Assert.Contains("Scene: CharacterScene", locked);
		HorizontalScroller scroller = UnityEngine.Object.FindObjectsOfType<HorizontalScroller>()[0];
		// Only the focused entry has a RotationSway and is tilted; every other one must be at
		// exactly zero, by Vector3's exact ==.
		Assert.Same(scroller.SelectedItem, Assert.Single(scroller.GetComponentsInChildren<RotationSway>()).gameObject);
		Assert.NotEqual(0f, scroller.SelectedItem.transform.localRotation.eulerAngles.z);
		Assert.All(scroller.GetComponentsInChildren<Character>(), c => Assert.True(c.gameObject == scroller.SelectedItem || c.transform.localRotation.eulerAngles == Vector3.zero));

		Assert.Contains("Player Springer at", Session.Play("drag 320", "wait 0.5", "press Select", "wait 0.1", "look"));
		Assert.Contains("NameLabel: SPRINGER", Session.Play("load CharacterScene", "wait 0.5", "look"));
	}

	[Fact]
	public void TheFacebookButtonUnlocksItsCharacterAndReloadsTheScreenWithAFlash() {
		Session.Launch();
		// Four entries on (-1280) is the Facebook character; "look" runs before the press, whose
		// output says the page opens.
		string page = Session.Play("load CharacterScene", "wait 0.5", "drag -1280", "wait 0.5", "look", "press Facebook");
		Assert.Contains("Facebook: FACEBOOK", page);
		Assert.Contains("Social: opens page", page);

		string reloaded = Session.Play("wait 0.2", "look");
		Assert.Contains("Heard: unlock", reloaded);
		Assert.Contains("NameLabel: FLAPPER", reloaded);
		Assert.Contains("AmountLabel: 3 / 4", reloaded);
		Assert.Contains("Select: SELECT", reloaded);
		Assert.True(GameObject.Find("ScreenFlash") != null);
		Session.Play("wait 0.5");
		Assert.True(GameObject.Find("ScreenFlash") == null);
	}

	/// <summary>
	/// Starts play, which jumps, and gives the highest point of the jump.
	/// </summary>
	private static float JumpHeight() {
		// top starts at the resting height, so the result is a peak y position, not the rise.
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;
		float top = player.position.y;
		Session.Play("tap");
		for(int i = 0; i < 40; i++) {
			EngineHost.Frame();
			top = Math.Max(top, player.position.y);
		}
		return top;
	}
}
