/*
 * Controls a scoring ring's look. The Color property tints the ring, back and spike renderers
 * together, and Bounce plays a quick scale pop on the inner RingObject when the player scores
 * through it.
 */
using UnityEngine;

public class Ring : MonoBehaviour {
	public GameObject RingObject;
	public SpriteRenderer RingSpriteRenderer;
	public SpriteRenderer RingBackSpriteRenderer;
	public SpriteRenderer SpikesSpriteRenderer;

	private GoTween _bounceTween;
	private Color _color = Color.black;

	public Color Color {
		get {
			return _color;
		}
		set {
			_color = value;
			RingSpriteRenderer.color = _color;
			RingBackSpriteRenderer.color = _color;
			SpikesSpriteRenderer.color = _color;
		}
	}

	private void Awake() {
		// Takes the starting colour from the ring renderer, so the getter matches the sprite
		// before any set.
		_color = RingSpriteRenderer.color;
	}

	/// <summary>
	/// Grows to 1.2 in 0.08 s, then springs back to 1 over 1.5 s. A running bounce is destroyed
	/// first, so quick scores restart the pop.
	/// </summary>
	public void Bounce() {
		if(_bounceTween != null) {
			_bounceTween.destroy();
		}

		_bounceTween = Go.to(RingObject.transform, 0.08f, new GoTweenConfig()
			.vector3Prop("localScale", Vector3.one * 1.2f, false)
			.setEaseType(GoEaseType.SineOut)
			.onComplete(t => {
				_bounceTween = Go.to(RingObject.transform, 1.5f, new GoTweenConfig()
					.vector3Prop("localScale", Vector3.one, false)
					.setEaseType(GoEaseType.ElasticOut));
			}));
	}

	private void OnDestroy() {
		Go.killAllTweensWithTarget(transform);
		// Both transforms are cleared, because the bounce tweens target RingObject and not this
		// object.
		Go.killAllTweensWithTarget(RingObject.transform);
		if(_bounceTween != null) {
			_bounceTween.destroy();
		}
	}
}
