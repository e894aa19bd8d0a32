// Engine stand-in (not the engine): told when the pointer is pressed on its object.
namespace UnityEngine.EventSystems;

public interface IPointerDownHandler {
	void OnPointerDown(PointerEventData eventData);
}
