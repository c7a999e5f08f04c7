/*
 * Extends particle control with a loop setting and an option to call Play even when the system is
 * already playing.
 */
using UnityEngine;

public class CUSTOM_SetParticleSystemAdvanced : ACTION_SetParticleSystem
{
    public bool IsLoop;
    public bool InterruptIfPlaying;

    public override void OnEvent()
    {
        if (SetTo)
        {


            // The loop flag is set before Play, so it applies to that playback.
            Target.loop = IsLoop;

            // Without InterruptIfPlaying, a system that is already playing is left running
            // untouched.
            if (InterruptIfPlaying || !Target.isPlaying)
            {
                Target.Play(WithChildren);
            }
        }
        else
        {
            Target.Stop(WithChildren);
        }
    }
}
