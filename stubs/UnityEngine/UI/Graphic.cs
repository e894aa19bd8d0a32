// Engine stand-in (not the engine): a coloured UI element.
namespace UnityEngine.UI;

public class Graphic : Behaviour {
	public Color color = Color.white;
}
