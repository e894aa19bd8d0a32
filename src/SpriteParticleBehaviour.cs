/*
 * Gives a particle a tinted sprite when it starts; with no Update override, its look stays fixed
 * for its whole life.
 */
using UnityEngine;

public class SpriteParticleBehaviour : ParticleBehaviour {
	private Sprite _sprite;
	private Color _color;

	public SpriteParticleBehaviour(Sprite sprite, Color color) {
		_sprite = sprite;
		_color = color;
	}

	public override void Start(SimpleParticle particle) {
		SpriteRenderer spriteRenderer = particle.gameObject.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = _sprite;
		spriteRenderer.color = _color;
	}
}
