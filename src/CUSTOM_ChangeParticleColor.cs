/*
 * When the event fires, sets the particle system's start color to the RGB of newParticleColor and
 * replaces its alpha with 255.
 */
using UnityEngine;

public class CUSTOM_ChangeParticleColor : ActionEvent
{
    public ParticleSystem particles;
    public Color newParticleColor;

    public override void OnEvent()
    {
        particles.startColor = new Color(newParticleColor.r, newParticleColor.g, newParticleColor.b, 255);
    }
}
