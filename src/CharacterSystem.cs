using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The characters loaded from Resources, ordered by Order, and the player's choice among them, kept
/// in PlayerPrefs by SaveKey.
/// </summary>
public class CharacterSystem {
	private const string SELECTED_CHARACTER_KEY = "SELECTEDCHARACTER";

	private List<Character> _characters = new List<Character>();
	/// <summary>
	/// The random entry is not among the loaded characters, so the one it was chosen with is kept; its
	/// fields stay readable after its scene is gone.
	/// </summary>
	private Character _randomCharacter;

	public bool HasValidStartCharacter {
		get {
			return StartCharacter != null;
		}
	}

	/// <summary>
	/// The loaded character with the chosen SaveKey, whatever instance it was chosen with; the random
	/// entry when that was chosen; with nothing chosen, the start character.
	/// </summary>
	public Character SelectedCharacter {
		get {
			string saveKey = PlayerPrefs.GetString(SELECTED_CHARACTER_KEY, string.Empty);
			Character character = _characters.Find(c => c.SaveKey == saveKey);
			if(character != null) {
				return character;
			}
			if(!ReferenceEquals(_randomCharacter, null) && _randomCharacter.SaveKey == saveKey) {
				return _randomCharacter;
			}
			return StartCharacter;
		}
		set {
			PlayerPrefs.SetString(SELECTED_CHARACTER_KEY, value.SaveKey);
			if(_characters.Find(c => c.SaveKey == value.SaveKey) == null) {
				_randomCharacter = value;
			}
		}
	}

	private Character StartCharacter {
		get {
			return _characters.Find(c => c.CharacterUnlockType == Character.UnlockType.Start);
		}
	}

	public void AddAllCharactersFromResources(string path) {
		_characters.AddRange(Resources.LoadAll<Character>(path));
		_characters.Sort((a, b) => a.Order.CompareTo(b.Order));
	}

	public List<Character> GetAllCharacters() {
		return _characters;
	}

	public List<Character> GetUnlockedCharacters() {
		return _characters.FindAll(c => !c.IsLocked);
	}

	public List<Character> GetLockedCharactersWithUnlockTypes(params Character.UnlockType[] unlockTypes) {
		return _characters.FindAll(c => c.IsLocked && Array.IndexOf(unlockTypes, c.CharacterUnlockType) >= 0);
	}

	public Character GetRandomUnlockedCharacter() {
		List<Character> unlockedCharacters = GetUnlockedCharacters();
		return unlockedCharacters[UnityEngine.Random.Range(0, unlockedCharacters.Count)];
	}

	public Character InstantiateCharacter(Character character) {
		return UnityEngine.Object.Instantiate(character);
	}
}
