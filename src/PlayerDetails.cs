/*
 * Tuning data for each character, read by Player in Awake: effect sprite and colour, sound clips
 * (arrays for jump, death, explosion and landing), death explosion settings, and a jump strength
 * multiplier.
 */
using UnityEngine;

public class PlayerDetails : MonoBehaviour {
	public Sprite EffectParticleSprite;
	public Material DeathExplosionMaterial;
	public AudioClip PointAudioClip;
	public AudioClip RunAudioClip;
	public AudioClip[] JumpAudioClips;
	public AudioClip[] DeathAudioClip;
	public AudioClip[] DeathExplosionAudioClip;
	public AudioClip[] LandAudioClip;
	public Color EffectParticleColor = Color.black;
	public float DeathExplosionStartRadius = 1f;
	public float DeathExplosionOffsetY = 0.5f;
	/// <summary>
	/// Multiplies the base jump strength; 1 keeps it unchanged.
	/// </summary>
	public float JumpStrengthPercentage = 1f;
}
