// Engine stand-in (not the engine): a pointer event.
namespace UnityEngine.EventSystems;

public class PointerEventData {
}
