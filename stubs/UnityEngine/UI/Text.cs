// Engine stand-in (not the engine): a UI label.
namespace UnityEngine.UI;

public class Text : Graphic {
	public string text = "";
}
