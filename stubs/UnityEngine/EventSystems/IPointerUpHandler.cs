// Engine stand-in (not the engine): told when a press on its object is released.
namespace UnityEngine.EventSystems;

public interface IPointerUpHandler {
	void OnPointerUp(PointerEventData eventData);
}
