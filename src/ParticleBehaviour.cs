/// <summary>
/// A part of a SimpleParticle's effect.
/// </summary>
public abstract class ParticleBehaviour {
	public virtual void Start(SimpleParticle particle) {
	}

	/// <summary>
	/// t is the particle's age, from 0 at its start to 1 at its end.
	/// </summary>
	public virtual void Update(SimpleParticle particle, float t) {
	}
}
