using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The string table, loaded once from the text resource "Localization", a "key=text" pair a line.
/// </summary>
public static class Localization {
	private static Dictionary<string, string> _strings;

	public static void Initialize() {
		if(_strings != null) {
			return;
		}
		_strings = new Dictionary<string, string>();
		foreach(string line in Resources.Load<TextAsset>("Localization").text.Split('\n')) {
			int separator = line.IndexOf('=');
			if(separator > 0) {
				_strings[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
			}
		}
	}

	/// <summary>
	/// A key the table does not hold comes back as it is.
	/// </summary>
	public static string GetString(string key) {
		string text;
		return _strings.TryGetValue(key, out text) ? text : key;
	}
}
