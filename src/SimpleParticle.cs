using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A short-lived effect object: each frame its behaviours run with its age from 0 to 1, and it
/// removes itself at the end of its lifetime.
/// </summary>
public class SimpleParticle : MonoBehaviour {
	private List<ParticleBehaviour> _behaviours = new List<ParticleBehaviour>();
	private float _lifetime;
	private float _age;

	public static SimpleParticle Create(Vector3 position, float lifetime) {
		SimpleParticle particle = new GameObject("Particle").AddComponent<SimpleParticle>();
		particle.transform.position = position;
		particle._lifetime = lifetime;
		return particle;
	}

	public void AddBehaviour(ParticleBehaviour behaviour) {
		_behaviours.Add(behaviour);
		behaviour.Start(this);
	}

	private void Update() {
		_age += Time.deltaTime;
		foreach(ParticleBehaviour behaviour in _behaviours) {
			behaviour.Update(this, Mathf.Clamp01(_age / _lifetime));
		}
		if(_age >= _lifetime) {
			Destroy(gameObject);
		}
	}
}
