/*
 * Scales a particle evenly from one factor to another over its age: from 1 to 3, t 0.5 gives 2.
 */
using UnityEngine;

public class ScaleParticleBehaviour : ParticleBehaviour {
	private float _from;
	private float _to;

	public ScaleParticleBehaviour(float from, float to) {
		_from = from;
		_to = to;
	}

	public override void Update(SimpleParticle particle, float t) {
		particle.transform.localScale = Vector3.one * Mathf.Lerp(_from, _to, t);
	}
}
