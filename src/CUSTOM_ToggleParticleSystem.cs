using UnityEngine;

// Toggles the playing state of a particle system
public class CUSTOM_ToggleParticleSystem : ActionEvent
{
    public ParticleSystem Target;
    public bool WithChildren = true;

    private bool Current;

    public void Start()
    {
        // Initialize the bool with the playing state of the target particle system
        this.Current = Target.isPlaying;
    }

    public override void OnEvent()
    {
        // Swaps the playing state of the particle system
        Current = !Current;

        if (Current)
        {
            Target.Play(WithChildren);
        }
        else
        {
            Target.Stop(WithChildren);
        }
    }
}
