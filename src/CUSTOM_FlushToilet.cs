/*
 * When the pour animation starts, activates the OnFlush direct-event trigger.
 */
using UnityEngine;

public class CUSTOM_FlushToilet : ANIM_PourAnimation
{
    public TRIGGER_OnDirectEvent OnFlush;

    protected override void OnAnimationStart()
    {
        OnFlush.ExternalActivate();
    }
}
