/*
 * Each event sets the particle system's start colour to colorToSet.
 */
using UnityEngine;

public class CUSTOM_SetParticlesColor : ActionEvent {

    public ParticleSystem ps;
    public Color colorToSet;

    public override void OnEvent()
    {
        ps.startColor = colorToSet;
    }
}
