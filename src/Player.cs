/*
 * Drives the running player. Update reads mouse input, and HandleMovement adds gravity to a
 * velocity kept by hand, holds the player on a fixed floor height and moves it right at a constant
 * speed; the Rigidbody2D is set kinematic, so physics never moves it. Trigger enter and exit pairs
 * decide scoring through a ring's point zone, enemy contact starts the death coroutine, and coins
 * are collected. Scale tweens, particles and sounds go with running, jumping, landing and dying.
 * Each new tween first destroys the others on the transform, because they all animate localScale.
 * Died and PointScored notify listeners.
 */
using UnityEngine;
using System;
using System.Collections;

public class Player : MonoBehaviour {
	private Rigidbody2D _rigidbody;
	/// <summary>
	/// Set on press and cleared on release, so holding the button jumps again as soon as the player
	/// lands.
	/// </summary>
	private bool _tryJump;
	private GoTween _jumpTween;
	private GoTween _runTween;
	/// <summary>
	/// True only after the player entered a PointZone from its left side; the exit handler needs it
	/// before it awards a point.
	/// </summary>
	private bool _validRingScoreZoneStartCollision;
	private PlayerDetails _playerDetails;
	/// <summary>
	/// Seconds until the next running dust particle.
	/// </summary>
	private float _particleRunTimer;
	/// <summary>
	/// Base volume of the looping run sound, rising from 0 toward 0.084 while grounded.
	/// </summary>
	private float _runVolume;

	// Audio
	private Sound _pointSound;
	private Sound _jumpSound;
	private Sound _deathSound;
	private Sound _deathExplosionSound;
	private Sound _landSound;
	private Sound _runSound;

	/// <summary>
	/// Locked only blocks input; a living player still moves while locked.
	/// </summary>
	public bool Locked = true;
	public bool Alive = true;

	// Tweaks
	private float _defaultPlayScale = 0.705f;
	private float _floorY = -0.5f;
	private float _jumpStrength = 11.7f;
	private float _speed = 4.5f;

	private bool _grounded = true;
	private Vector3 _velocity = Vector3.zero;

	public event Action Died;
	public event Action PointScored;

	/// <summary>
	/// Leaves the ground with upward velocity _jumpStrength, mutes the run loop until landing, and
	/// restarts the stretch tween.
	/// </summary>
	public void Jump() {
		_grounded = false;
		_tryJump = false;
		_particleRunTimer = 0f;
		_velocity.y = _jumpStrength;

		_runVolume = 0f;
		_runSound.Volume = 0f;
		_jumpSound.Play();

		if(_runTween != null) {
			_runTween.destroy();
		}
		if(_jumpTween != null) {
			_jumpTween.destroy();
		}
		// All tweens on the transform are killed so that none of them overwrites the new stretch.
		Go.killAllTweensWithTarget(transform);

		// Stretches to 0.6 x 1.2 of the base scale, e.g. x = 0.6 * 0.705 = 0.423 and y = 1.2 *
		// 0.705 = 0.846, then springs back to the base scale over 2 s.
		_jumpTween = Go.to(transform, 0.15f, new GoTweenConfig()
			.vector3Prop("localScale", new Vector3(0.6f, 1.2f, 1f) * _defaultPlayScale, false)
			.setEaseType(GoEaseType.SineOut)
			.onComplete(t => {
				_jumpTween = Go.to(transform, 2f, new GoTweenConfig()
					.vector3Prop("localScale", Vector3.one * _defaultPlayScale, false)
					.setEaseType(GoEaseType.ElasticOut));
			}));

		SimpleParticle particle = null;
		for(int i = 0; i < 3; i++) {
			particle = SimpleParticle.Create(transform.position, UnityEngine.Random.Range(0.4f, 1f));
			particle.AddBehaviour(new VelocityParticleBehaviour(new Vector2(UnityEngine.Random.Range(-4f, 8f), UnityEngine.Random.Range(2f, 3f)), new Vector2(-1f, 0f), new Vector2(0f, -10f)));
			particle.AddBehaviour(new SpriteParticleBehaviour(_playerDetails.EffectParticleSprite, _playerDetails.EffectParticleColor));
			particle.AddBehaviour(new ScaleParticleBehaviour(UnityEngine.Random.Range(0.2f, 0.6f), 0f));
		}
	}

	private void Awake() {
		tag = "Player";
		transform.localScale = Vector3.one * _defaultPlayScale;

		InitializeRigidbody();

		_playerDetails = GetComponent<PlayerDetails>();
		// Scaled once, e.g. a factor of 1.2 turns 11.7 into 14.04.
		_jumpStrength *= _playerDetails.JumpStrengthPercentage;

		_pointSound = Sound.Create(_playerDetails.PointAudioClip);
		_jumpSound = Sound.Create(_playerDetails.JumpAudioClips);
		_deathSound = Sound.Create(_playerDetails.DeathAudioClip);
		_deathExplosionSound = Sound.Create(_playerDetails.DeathExplosionAudioClip);
		_landSound = Sound.Create(_playerDetails.LandAudioClip);
		_runSound = Sound.Create(_playerDetails.RunAudioClip);

		_runVolume = 0f;
		_runSound.Volume = 0f;
		_runSound.Loop = true;
		// The run loop starts silent; Update fades it in while the player is grounded.
		_runSound.Play();

		StartRunTween();
	}

	private void Update() {
		if(_grounded && Alive) {
			_particleRunTimer -= Time.deltaTime;
			if(_particleRunTimer <= 0f) {
				// The next dust particle comes after a random 0 to 0.33 s.
				_particleRunTimer = UnityEngine.Random.Range(0f, 0.33f);

				SimpleParticle particle = SimpleParticle.Create(transform.position + new Vector3(-0.5f, 0f, 1f), UnityEngine.Random.Range(0.4f, 1f));
				particle.AddBehaviour(new VelocityParticleBehaviour(new Vector2(UnityEngine.Random.Range(-4f, 1f), UnityEngine.Random.Range(1f, 4f)), new Vector2(-2f, 0f), new Vector2(0f, -10f)));
				particle.AddBehaviour(new SpriteParticleBehaviour(_playerDetails.EffectParticleSprite, _playerDetails.EffectParticleColor));
				particle.AddBehaviour(new ScaleParticleBehaviour(UnityEngine.Random.Range(0.1f, 0.6f), 0f));
			}

			// The base volume rises by the elapsed time and stops at 0.084, so it is full about
			// 0.084 s after landing. A ±0.02 sine wobble is added on top, and the pitch swings
			// between 1.2 and 1.7.
			_runVolume = Mathf.Clamp(_runVolume + Time.deltaTime, 0f, 0.084f);
			_runSound.Volume = _runVolume + Mathf.Sin(Time.time) * 0.02f;
			_runSound.Pitch = 1.2f + Mathf.Abs(Mathf.Sin(Time.time * 2f) * 0.5f);
		}

		// When dead nothing moves; when locked but alive the player keeps running without reading
		// input.
		if(!Alive || Locked) {
			if(Alive) {
				HandleMovement();
			}
			return;
		}

		if(Input.GetMouseButtonDown(0)) {
			_tryJump = true;
		}
		if(!Input.GetMouseButton(0)) {
			_tryJump = false;
		}

		if(_tryJump && _grounded) {
			Jump();
		}

		HandleMovement();
	}

	private void HandleMovement() {
		if(!Alive) {
			return;
		}

		Vector3 position = transform.position;
		// Gravity is added to the velocity kept here, not to the kinematic rigidbody.
		_velocity += new Vector3(Physics2D.gravity.x, Physics2D.gravity.y, 0f) * Time.deltaTime;

		// Landing is only checked while falling, so a jump that starts on the floor with upward
		// velocity is not snapped back down.
		if(position.y <= _floorY && _velocity.y < 0f) {
			position.y = _floorY;
			transform.position = position;
			_velocity.y = 0f;

			if(!_grounded) {
				_grounded = true;
				OnBecameGrounded();
			}
		}

		// Horizontal speed is set again every frame, so the x part of gravity never builds up.
		_velocity.x = _speed;
		transform.position += _velocity * Time.deltaTime;
	}

	private IEnumerator Kill_Co() {
		// Returns early once dead, so a second Enemy trigger cannot run the death sequence twice.
		if(!Alive) {
			yield break;
		}

		Alive = false;
		_deathSound.Play();
		_runSound.Stop();
		_runVolume = 0f;
		_velocity = Vector3.zero;
		_rigidbody.gravityScale = 0f;
		Destroy(_rigidbody);

		if(_runTween != null) {
			_runTween.destroy();
		}
		if(_jumpTween != null) {
			_jumpTween.destroy();
		}
		Go.killAllTweensWithTarget(transform);

		// Scales to 1 on both axes, which is larger than the 0.705 play scale, as a death pop.
		Go.to(transform, 0.8f, new GoTweenConfig().vector3YProp("localScale", 1f, false).setEaseType(GoEaseType.ElasticOut));
		Go.to(transform, 1f, new GoTweenConfig().vector3XProp("localScale", 1f, false).setEaseType(GoEaseType.ElasticOut));
		Go.to(transform, 0.1f, new GoTweenConfig().rotation(new Vector3(0f, 0f, UnityEngine.Random.Range(-10f, 10f)), false).setEaseType(GoEaseType.SineOut));

		// Died is raised right away, before the 0.5 s pause and the explosion.
		OnDied();

		ShakeObject.Create(Camera.main.gameObject, 0.1f, 0.06f);

		yield return new WaitForSeconds(0.5f);

		_deathExplosionSound.Play();

		// The explosion is offset upward by DeathExplosionOffsetY and moved to z -5.
		Vector3 explosionOffset = new Vector3(0f, _playerDetails.DeathExplosionOffsetY, -5f);
		SimpleParticle particle = SimpleParticle.Create(transform.position + explosionOffset, 0.4f);
		// The ring grows from the start radius to 1.5 times that radius.
		particle.AddBehaviour(new RingExplosionParticleBehaviour(_playerDetails.DeathExplosionStartRadius, _playerDetails.DeathExplosionStartRadius * 1.5f, 0f, _playerDetails.EffectParticleColor, _playerDetails.DeathExplosionMaterial));

		for(int i = 0; i < 10; i++) {
			// Each of the 10 debris particles gets a random direction and a speed from 10 to 20.
			float angle = Mathf.PI * 2f * UnityEngine.Random.value;
			float speed = UnityEngine.Random.Range(10f, 20f);

			particle = SimpleParticle.Create(transform.position + explosionOffset, UnityEngine.Random.Range(0.2f, 1f));
			particle.AddBehaviour(new SpriteParticleBehaviour(_playerDetails.EffectParticleSprite, _playerDetails.EffectParticleColor));
			particle.AddBehaviour(new ScaleParticleBehaviour(UnityEngine.Random.Range(0.2f, 0.66f), 0f));
			particle.AddBehaviour(new VelocityParticleBehaviour(new Vector2(Mathf.Cos(angle) * speed, Mathf.Sin(angle) * speed), new Vector2(-1f, 0f), new Vector2(0f, -20f)));
		}

		ShakeObject.Create(Camera.main.gameObject, 0.5f, 0.08f);

		// The player object is destroyed after the effects are spawned; OnDestroy then kills any
		// tweens left on it.
		Destroy(gameObject);
	}

	private void OnBecameGrounded() {
		_landSound.Volume = 0.5f;
		_landSound.Pitch = UnityEngine.Random.Range(0.95f, 1.15f);
		_landSound.Play();

		if(_runTween != null) {
			_runTween.destroy();
		}
		if(_jumpTween != null) {
			_jumpTween.destroy();
		}
		Go.killAllTweensWithTarget(transform);

		// Squashes to 1.4 x 0.66 of the base scale, returns after a 0.03 s delay, and then
		// restarts the run tween loop.
		_jumpTween = Go.to(transform, 0.1f, new GoTweenConfig()
			.vector3Prop("localScale", new Vector3(1.4f, 0.66f, 1f) * _defaultPlayScale, false)
			.setEaseType(GoEaseType.SineOut)
			.onComplete(t => {
				_jumpTween = Go.to(transform, 0.25f, new GoTweenConfig()
					.vector3Prop("localScale", Vector3.one * _defaultPlayScale, false)
					.setEaseType(GoEaseType.SineIn)
					.setDelay(0.03f)
					.onComplete(t2 => {
						StartRunTween();
					}));
			}));

		SimpleParticle particle = null;
		for(int i = 0; i < 5; i++) {
			particle = SimpleParticle.Create(transform.position + new Vector3(-0.4f, 0f, 0f), UnityEngine.Random.Range(0.4f, 1f));
			particle.AddBehaviour(new VelocityParticleBehaviour(new Vector2(UnityEngine.Random.Range(-1f, -2f), UnityEngine.Random.Range(2f, 3f)), new Vector2(-2f, 0f), new Vector2(0f, -10f)));
			particle.AddBehaviour(new SpriteParticleBehaviour(_playerDetails.EffectParticleSprite, _playerDetails.EffectParticleColor));
			particle.AddBehaviour(new ScaleParticleBehaviour(UnityEngine.Random.Range(0.2f, 0.6f), 0f));

			particle = SimpleParticle.Create(transform.position + new Vector3(0.4f, 0f, 0f), UnityEngine.Random.Range(0.4f, 1f));
			particle.AddBehaviour(new VelocityParticleBehaviour(new Vector2(UnityEngine.Random.Range(6f, 8.5f), UnityEngine.Random.Range(2f, 3f)), new Vector2(-1f, 0f), new Vector2(0f, -10f)));
			particle.AddBehaviour(new SpriteParticleBehaviour(_playerDetails.EffectParticleSprite, _playerDetails.EffectParticleColor));
			particle.AddBehaviour(new ScaleParticleBehaviour(UnityEngine.Random.Range(0.2f, 0.6f), 0f));
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Enemy") {
			StartCoroutine(Kill_Co());
		} else if(other.tag == "PointZone") {
			// Remembers whether the zone was entered from its left side.
			if(transform.position.x < other.transform.position.x) {
				_validRingScoreZoneStartCollision = true;
			} else {
				_validRingScoreZoneStartCollision = false;
			}
		} else if(other.tag == "Coin") {
			Coin coin = other.GetComponent<Coin>();
			if(coin != null) {
				coin.Collect();
			}
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if(other.tag == "PointZone") {
			if(_validRingScoreZoneStartCollision) {
				// A point counts only when the player entered from the left and leaves on the
				// right; the flag is cleared on every exit.
				if(transform.position.x > other.transform.position.x) {
					// The Ring may be missing here; OnPointScored checks for null.
					Ring ring = other.gameObject.GetComponentInParent<Ring>();
					OnPointScored(ring);
				}
			}
			_validRingScoreZoneStartCollision = false;
		}
	}

	private void OnPointScored(Ring ring) {
		_pointSound.Play();

		if(ring != null) {
			ring.Bounce();
		}

		if(PointScored != null) {
			PointScored();
		}
	}

	private void OnDied() {
		if(Died != null) {
			Died();
		}
	}

	/// <summary>
	/// Loops forever: two 0.2 s halves, and the second one calls this method again when it ends. It
	/// stops only when another tween, a kill or the object's destruction removes it.
	/// </summary>
	private void StartRunTween() {
		Go.killAllTweensWithTarget(transform);
		if(_jumpTween != null) {
			_jumpTween.destroy();
		}
		if(_runTween != null) {
			_runTween.destroy();
		}

		_runTween = Go.to(transform, 0.2f, new GoTweenConfig()
			.vector3Prop("localScale", new Vector3(1.1f, 0.9f, 1f) * _defaultPlayScale, false)
			.setEaseType(GoEaseType.SineInOut)
			.onComplete(t => {
				_runTween = Go.to(transform, 0.2f, new GoTweenConfig()
					.vector3Prop("localScale", Vector3.one * _defaultPlayScale, false)
					.setEaseType(GoEaseType.SineInOut)
					.onComplete(t2 => {
						StartRunTween();
					}));
			}));
	}

	private void InitializeRigidbody() {
		_rigidbody = GetComponent<Rigidbody2D>();
		if(_rigidbody == null) {
			_rigidbody = gameObject.AddComponent<Rigidbody2D>();
		}
		// Kinematic, so collisions never push the player and the movement code alone decides the
		// position.
		_rigidbody.isKinematic = true;
		_rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
		_rigidbody.drag = 0f;
	}

	private void OnDestroy() {
		Go.killAllTweensWithTarget(transform);
	}
}
