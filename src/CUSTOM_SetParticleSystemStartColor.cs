/*
 * On its event, sets a random colour from Colors as the start colour of ParticleSystem, or of this
 * object's own ParticleSystem when none is assigned.
 */
using UnityEngine;
using GlobalsExtensions;

public class CUSTOM_SetParticleSystemStartColor : ActionEvent
{
    public ParticleSystem ParticleSystem;
    public Color[] Colors;

    public override void OnEvent() {
        Color randomColor = this.Colors.RandomlySelectValue();
        (this.ParticleSystem != null ? this.ParticleSystem : this.GetComponent<ParticleSystem>()).startColor = randomColor;
    }

}
