/*
 * Builds the character picker: Start fills a HorizontalScroller with one object per character,
 * with the random-character prefab placed before them, and uses a locked or Facebook placeholder
 * prefab for any character that is still locked. The scroller's ItemSelected and ItemDeselected
 * events update the name label and the sway effect, and choose which of the Select, Facebook and
 * Locked buttons is shown. A click either returns to GameScene, stores the chosen character, or
 * unlocks a Facebook character and reloads this scene. A static flag survives that reload, so the
 * next Start plays the unlock sound and screen flash and then clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterSceneHandler : MonoBehaviour {
	public AudioClip scrollAudioClip;
	public AudioClip unlockAudioClip;

	public CanvasGroup ScreenFlashCanvasGroup;

	public Text NameLabel;
	public Text AmountLabel;
	public MenuButton CloseButton;
	public MenuButton SelectButton;
	public MenuButton FacebookButton;
	public MenuButton LockedButton;
	public HorizontalScroller Scroller;

	public Character RandomCharacterPrefab;
	public GameObject lockedCharacterPrefab;
	public GameObject facebookCharacterPrefab;

	/// <summary>
	/// Static so it outlives the reload done by DelayedReloadSceneFacebookCharacter_Co;
	/// ButtonClicked sets it, and the next Start reads it and clears it.
	/// </summary>
	private static bool _sceneReloadedWithCharacterUnlocked = false;

	/// <summary>
	/// Stays false until the first ItemSelected call, so the scroll blip is silent for that first
	/// selection.
	/// </summary>
	private bool firstBlipSkipped;

	private Sound ScrollSound;

	private List<GameObject> _instantiatedCharacters = new List<GameObject>();
	/// <summary>
	/// Tweens started in Start; OnDestroy destroys any that are still held, so the flash cannot run
	/// after the scene is gone.
	/// </summary>
	private List<GoTween> _tweens = new List<GoTween>();

	private void Start() {
		ScrollSound = Sound.Create(scrollAudioClip);
		ScrollSound.Volume = 0.28f;

		NameLabel.text = string.Empty;
		// Shows unlocked over total, e.g. 3 unlocked characters out of 12 gives "3 / 12".
		AmountLabel.text = Globals.CharacterSystem.GetUnlockedCharacters().Count + " / " + Globals.CharacterSystem.GetAllCharacters().Count;

		Character selectedCharacter = null;

		// Add random character
		List<Character> listOfCharactersToInstantiate = new List<Character>();
		// The random-character prefab goes first, so it is item 0 in both the scroller and
		// _instantiatedCharacters.
		listOfCharactersToInstantiate.Add(RandomCharacterPrefab);
		listOfCharactersToInstantiate.AddRange(Globals.CharacterSystem.GetAllCharacters());

		// Instantiate all characters
		for(int i = 0, iCount = listOfCharactersToInstantiate.Count; i < iCount; i++) {
			Character character = listOfCharactersToInstantiate[i];

			GameObject obj = null;

			if(character.IsLocked) {
				if(character.CharacterUnlockType == Character.UnlockType.Facebook) {
					obj = Instantiate(facebookCharacterPrefab);
				} else {
					obj = Instantiate(lockedCharacterPrefab);
				}

				// Placeholder prefabs get a new Character component with the copied fields, so the
				// selection and button handlers can call GetComponent<Character>() on any item.
				Character comp = obj.AddComponent<Character>();

				comp.DisplayName = character.DisplayName;
				comp.CharacterUnlockType = character.CharacterUnlockType;
				comp.SaveKey = character.SaveKey;
				comp.Order = character.Order;

			} else {
				obj = Globals.CharacterSystem.InstantiateCharacter(character).gameObject;
			}

			Scroller.AddItem(obj);
			_instantiatedCharacters.Add(obj);

			// Compares against the system's selected character and remembers the matching scene
			// object, so the scroller can open on it.
			if(character == Globals.CharacterSystem.SelectedCharacter) {
				selectedCharacter = obj.GetComponent<Character>();
			}
		}

		ScreenFlashCanvasGroup.gameObject.SetActive(false);


		// The handlers are attached before SetSelectedItemInstantly, so the label and buttons are
		// updated if that call raises ItemSelected.
		Scroller.ItemSelected += ItemSelected;
		Scroller.ItemDeselected += ItemDeselected;

		if(selectedCharacter != null) {
			Scroller.SetSelectedItemInstantly(selectedCharacter.gameObject);
		}

		CloseButton.Click += ButtonClicked;
		SelectButton.Click += ButtonClicked;
		FacebookButton.Click += ButtonClicked;
		LockedButton.Click += ButtonClicked;

		if(_sceneReloadedWithCharacterUnlocked) {
			Sound.CreateAndPlayOneShot(unlockAudioClip);
			ScreenFlashCanvasGroup.gameObject.SetActive(true);
			ScreenFlashCanvasGroup.alpha = 0.5f;
			var t = Go.to(ScreenFlashCanvasGroup, 0.5f, new GoTweenConfig()
			      .floatProp("alpha", 0f)
			      .onComplete(t2 => {
				ScreenFlashCanvasGroup.gameObject.SetActive(false);
			}));
			_tweens.Add(t);
		}

		// Cleared on every Start, so the flash plays only once after a Facebook unlock.
		_sceneReloadedWithCharacterUnlocked = false;
	}

	private void Update() {
		// Blocks scrolling while any of the four buttons is held, so a press on a button cannot
		// also drag the list.
		Scroller.Locked = (CloseButton.IsButtonDown || SelectButton.IsButtonDown || LockedButton.IsButtonDown || FacebookButton.IsButtonDown);
	}

	private void ButtonClicked(MenuButton button) {
		if(button == CloseButton) {
			UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		} else if(button == SelectButton) {
			Globals.CharacterSystem.SelectedCharacter = Scroller.SelectedItem.GetComponent<Character>();
			UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		} else if(button == FacebookButton) {
			Character character = Scroller.SelectedItem.GetComponent<Character>();

			// The unlock type is checked again before unlocking, even though the Facebook button
			// is only shown for locked Facebook characters.
			if(character.CharacterUnlockType == Character.UnlockType.Facebook) {
				character.Unlock();
				Globals.CharacterSystem.SelectedCharacter = character;

				SimpleSocial.OpenFacebookPage(Globals.FACEBOOK_PAGE_ID, Globals.FACEBOOK_PAGE_ID);

				// Set before the reload so that the new instance of this scene plays the unlock
				// flash.
				_sceneReloadedWithCharacterUnlocked = true;
				StartCoroutine(DelayedReloadSceneFacebookCharacter_Co());
			}
		}
	}

	IEnumerator DelayedReloadSceneFacebookCharacter_Co() {
		// Waits 0.1 s after opening the Facebook page, then reloads the active scene, which
		// rebuilds the whole list.
		yield return new WaitForSeconds(0.1f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	private void ItemSelected(GameObject item) {
		if(firstBlipSkipped) {
			ScrollSound.Play();
		}
		firstBlipSkipped = true;

		Character character = item.GetComponent<Character>();

		if(!character.IsLocked) {
			NameLabel.text = character.DisplayName;
		} else {
			NameLabel.text = "...";
		}

		// Each selection adds a RotationSway with a z range of 10 and speed 6; ItemDeselected
		// removes it again.
		RotationSway rotationSway = item.AddComponent<RotationSway>();
		rotationSway.maxDistance = new Vector3(0, 0, 10);
		rotationSway.speed = 6;

		// Exactly one of the three buttons is shown: Facebook for a locked Facebook character,
		// Locked for any other locked character, Select otherwise.
		if(character.IsLocked && character.CharacterUnlockType == Character.UnlockType.Facebook) {
			SelectButton.gameObject.SetActive(false);
			FacebookButton.gameObject.SetActive(true);
			LockedButton.gameObject.SetActive(false);
		} else if(character.IsLocked) {
			SelectButton.gameObject.SetActive(false);
			FacebookButton.gameObject.SetActive(false);
			LockedButton.gameObject.SetActive(true);
		} else {
			SelectButton.gameObject.SetActive(true);
			FacebookButton.gameObject.SetActive(false);
			LockedButton.gameObject.SetActive(false);
		}
	}

	private void ItemDeselected(GameObject item) {
		// Null items are ignored.
		if(item == null) {
			return;
		}

		RotationSway rotationSway = item.GetComponent<RotationSway>();
		if(rotationSway != null) {
			// The rotation is reset before the sway is removed, so the item does not stay at its
			// last swayed angle.
			item.transform.localRotation = Quaternion.identity;
			Destroy(rotationSway);
		}
	}

	private void OnDestroy() {
		foreach(GoTween tween in _tweens) {
			if(tween != null) {
				tween.destroy();
			}
		}
	}
}
