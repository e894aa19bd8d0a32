// Engine stand-in (not the engine): draws a sprite; the renderer is not rebuilt, so it only holds
// what it would draw.
namespace UnityEngine;

public class SpriteRenderer : Behaviour {
	public Sprite sprite;
	public Color color = Color.white;
}
