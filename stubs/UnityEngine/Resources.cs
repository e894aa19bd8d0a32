// Engine stand-in (not the engine): Resources entries are the host's; a text resource is read from
// the Resources folder beside the built program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources {
	public static T Load<T>(string path) where T : Object {
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"))) as T;
	}

	/// <summary>
	/// The entries under the folder; for a component type, that component of each prefab that has it.
	/// </summary>
	public static T[] LoadAll<T>(string path) where T : Object {
		List<T> found = new List<T>();
		foreach(KeyValuePair<string, Object> entry in EngineHost._resources) {
			T asset = entry.Value as T ?? (entry.Value as GameObject)?.GetComponent<T>();
			if(entry.Key.StartsWith(path + "/") && asset != null) {
				found.Add(asset);
			}
		}
		return found.ToArray();
	}
}
