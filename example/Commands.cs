using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's input lines: wait S, tap, hold S, press NAME, drag DX, load NAME, removeads, restore
/// and look.
/// </summary>
public static class Commands {
	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) {
			return;
		}
		float number;
		float.TryParse(words.Length > 1 ? words[1] : "0", NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch(words[0]) {
			case "wait":
				EngineHost.Run(number);
				break;
			case "tap":
			case "hold":
				Press(null, number);
				break;
			case "press":
				Press(GameObject.Find(words[1]), 0f);
				break;
			case "drag":
				EngineHost.Press(null);
				EngineHost.Frame();
				for(int i = 0; i < 10; i++) {
					EngineHost.MovePointer(number / 10f);
					EngineHost.Frame();
				}
				EngineHost.Release();
				EngineHost.Frame();
				break;
			case "load":
				SceneManager.LoadScene(words[1]);
				EngineHost.Frame();
				break;
			case "removeads":
				IAPHandler.PurchaseRemoveAds();
				break;
			case "restore":
				IAPHandler.RestorePurchases();
				break;
			case "look":
				Look();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// Presses on the UI object (or on none, with null), holds for the seconds, and releases.
	/// </summary>
	private static void Press(GameObject target, float seconds) {
		EngineHost.Press(target);
		EngineHost.Frame();
		EngineHost.Run(seconds);
		EngineHost.Release();
		EngineHost.Frame();
	}

	private static void Look() {
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		foreach(Text text in UnityEngine.Object.FindObjectsOfType<Text>()) {
			if(IsVisible(text.transform)) {
				Console.WriteLine(text.gameObject.name + ": " + text.text);
			}
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(player != null) {
			Console.WriteLine("Player " + player.name + " at " + player.transform.position);
		}
	}

	/// <summary>
	/// Hidden when a canvas group it is in has faded out.
	/// </summary>
	private static bool IsVisible(Transform transform) {
		for(Transform t = transform; t != null; t = t.parent) {
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			if(group != null && group.alpha <= 0f) {
				return false;
			}
		}
		return true;
	}
}
