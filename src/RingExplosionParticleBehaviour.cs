using UnityEngine;

/// <summary>
/// A shock ring drawn with RingMesh: its outer radius grows from the start outer radius and its inner
/// radius from the start inner radius, both to the end radius, so it thins out as it grows.
/// </summary>
public class RingExplosionParticleBehaviour : ParticleBehaviour {
	private float _startOuterRadius;
	private float _endRadius;
	private float _startInnerRadius;
	private Color _color;
	private Material _material;
	private RingMesh _ringMesh;

	public RingExplosionParticleBehaviour(float startOuterRadius, float endRadius, float startInnerRadius, Color color, Material material) {
		_startOuterRadius = startOuterRadius;
		_endRadius = endRadius;
		_startInnerRadius = startInnerRadius;
		_color = color;
		_material = material;
	}

	public override void Start(SimpleParticle particle) {
		_ringMesh = particle.gameObject.AddComponent<RingMesh>();
		_ringMesh.color = _color;
		_ringMesh.material = _material;
		Update(particle, 0f);
		// Drawn at its start size from its first frame, before its own LateUpdate has run.
		_ringMesh.Refresh();
	}

	public override void Update(SimpleParticle particle, float t) {
		_ringMesh.outerRadius = Mathf.Lerp(_startOuterRadius, _endRadius, t);
		_ringMesh.innerRadius = Mathf.Lerp(_startInnerRadius, _endRadius, t);
	}
}
