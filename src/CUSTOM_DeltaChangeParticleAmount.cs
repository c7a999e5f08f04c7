/*
 * Each event adds newEmissionRate to the particle system's emission rate, or subtracts it,
 * depending on increment.
 */
using UnityEngine;

public class CUSTOM_DeltaChangeParticleAmount : ActionEvent
{

    public ParticleSystem particles;
    public int newEmissionRate;
    public bool increment;

    public override void OnEvent()
    {
        if (increment)
        {
            particles.emissionRate += newEmissionRate;
        }
        else
        {
            particles.emissionRate -= newEmissionRate;
        }
    }
}
