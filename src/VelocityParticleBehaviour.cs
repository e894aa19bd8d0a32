using UnityEngine;

public class VelocityParticleBehaviour : ParticleBehaviour {
	private Vector2 _velocity;
	private Vector2 _acceleration;

	/// <summary>
	/// The velocity changes each second by both the other vectors, such as a drag and gravity.
	/// </summary>
	public VelocityParticleBehaviour(Vector2 velocity, Vector2 drag, Vector2 gravity) {
		_velocity = velocity;
		_acceleration = drag + gravity;
	}

	public override void Update(SimpleParticle particle, float t) {
		_velocity += _acceleration * Time.deltaTime;
		particle.transform.position += _velocity * Time.deltaTime;
	}
}
