/*
 * Flips a particle system between playing and stopped on each event, optionally including its
 * child systems.
 */
using UnityEngine;

public class ACTION_ToggleParticleSystem : ActionEvent {
    public ParticleSystem Target;
    public bool WithChildren = true;

	public override void OnEvent()
	{
        if (Target.isPlaying)
            Target.Stop(WithChildren);
        else
            Target.Play(WithChildren);
    }
}
