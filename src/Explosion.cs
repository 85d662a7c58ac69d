/* Explosion */
/* Creates an explosion, and kicks away all particles from the	*/
/* center of the explosion with a mighty force!			*/

using System;
using UnityEngine;

/// <summary>
/// The header comment above describes the effect. Start does all of the setup in one pass, and
/// Update then only keeps the two audio sources in step with the game's time scale.
/// </summary>
[Serializable]
public class Explosion : MonoBehaviour
{
    public Vector3 movingVelocity;
    public ParticleEmitter emitter;
    public AudioSource explodeSoundEmitter;
    public AudioSource crashSoundEmitter;
    public AudioClip explodeSound1;
    public AudioClip explodeSound2;
    public AudioClip explodeSound3;
    public AudioClip explodeSound4;
    public AudioClip explodeSound5;
    /// <summary>
    /// Static, so every Explosion shares this speed, and a change made at runtime affects each
    /// explosion that starts afterwards.
    /// </summary>
    public static float explosionPower = 45;
    public static int particleNumber = 750;

    public virtual void Start()
    {
        this.explodeSoundEmitter.clip = this.RandomSound();
        this.emitter.Emit(particleNumber);
        // Reading particles gives an array of the emitter's current particles, so the edited
        // velocities only take effect once the array is assigned back after the loop.
        Particle[] particles = this.emitter.particles;
        for (int i = 0; i < particles.Length; i++)
        {
            // A particle spawned exactly at the centre gives a zero direction after normalizing,
            // so it only inherits movingVelocity.
            Vector3 direction = particles[i].position - transform.position;
            direction = Vector3.Normalize(direction);
            particles[i].velocity = (direction * explosionPower) + this.movingVelocity;
        }
        this.emitter.particles = particles;
    }

    private AudioClip RandomSound()
    {
        // Random.value lies in [0, 1], so the index is 0 to 5. For example, 0.37 * 5 = 1.85 rounds
        // up to 2 and picks explodeSound2. 0 occurs only for an exact zero and shares the first
        // clip, and 5 falls through to the last.
        int index = (int) Mathf.Ceil(UnityEngine.Random.value * 5f);
        Debug.Log("Playing explosion " + index);
        switch (index)
        {
            case 0:
            case 1:
                return this.explodeSound1;

            case 2:
                return this.explodeSound2;

            case 3:
                return this.explodeSound3;

            case 4:
                return this.explodeSound4;
        }
        return this.explodeSound5;
    }

    public virtual void Update()
    {
        // Both pitches track Time.timeScale, so slow motion or fast forward bends the sound along
        // with the picture.
        this.crashSoundEmitter.pitch = Time.timeScale;
        this.explodeSoundEmitter.pitch = Time.timeScale;
    }
}
