/*
 * Every frame while the particle system is alive, assigns a random colour from Colors as the start
 * colour for newly emitted particles.
 */
using UnityEngine;
using GlobalsExtensions;

public class CUSTOM_ChangeParticleColorRunTime : MonoBehaviour
{
    public ParticleSystem ParticleSystem;
    public Color[] Colors;

    public void Update() {
        if (ParticleSystem.IsAlive()) {
            ParticleSystem.startColor = Colors.RandomlySelectValue();
        }
    }

}
