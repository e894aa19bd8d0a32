// Engine stand-in (not the engine): settings kept in a file under the persistent folder, written on
// every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs {
	private static string _path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
	private static Dictionary<string, string> _values = File.Exists(_path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path)) : new Dictionary<string, string>();

	public static int GetInt(string key, int defaultValue = 0) {
		return _values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
	}

	public static void SetInt(string key, int value) {
		SetString(key, value.ToString());
	}

	public static string GetString(string key, string defaultValue = "") {
		return _values.TryGetValue(key, out string value) ? value : defaultValue;
	}

	public static void SetString(string key, string value) {
		_values[key] = value;
		File.WriteAllText(_path, JsonSerializer.Serialize(_values));
	}

	public static void DeleteAll() {
		_values.Clear();
		File.Delete(_path);
	}
}
