// Engine stand-in (not the engine): the alpha of a group of UI objects.
namespace UnityEngine;

public class CanvasGroup : Behaviour {
	public float alpha = 1f;
}
