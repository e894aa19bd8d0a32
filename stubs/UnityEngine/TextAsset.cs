// Engine stand-in (not the engine): a text resource.
namespace UnityEngine;

public class TextAsset : Object {
	public string text;

	public TextAsset(string text) {
		this.text = text;
	}
}
