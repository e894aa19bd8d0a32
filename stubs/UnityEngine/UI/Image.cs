// Engine stand-in (not the engine): a UI image.
namespace UnityEngine.UI;

public class Image : Graphic {
}
