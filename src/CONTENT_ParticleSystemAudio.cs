/*
 * Plays a randomly chosen firework clip through Audio whenever the particle system's live count
 * falls from one frame to the next. Counting starts only after particles have first appeared, and
 * prevCount carries the previous frame's count.
 */
using UnityEngine;
using GlobalsExtensions;

public class CONTENT_ParticleSystemAudio : MonoBehaviour
{

    public AudioSource Audio;
    public ParticleSystem PS;
    public AudioClip[] FireworkSounds;

    private int prevCount = 0;
    private bool startCount = false;

    public void Awake() {
        // Keeps the source silent until a particle has actually died.
        this.Audio.playOnAwake = false;
    }

    public void Update() {

        if (this.PS.particleCount > 0) {
            this.startCount = true;
        }

        // A drop, such as 30 particles last frame and 25 now, means particles expired, and each
        // such frame restarts the source with a new clip.
        if (this.startCount && this.PS.particleCount < this.prevCount) {
            this.Audio.clip = this.FireworkSounds.RandomlySelectValue();
            this.Audio.Play();
        }

        this.prevCount = this.PS.particleCount;
    }
}
