/*
 * Fades a SysFontText by setting its alpha to the animation value t while keeping its RGB. The
 * renderer is enabled when any run starts and disabled once a run ending in Off finishes, after
 * which the optional OnFadeOutFinish callback fires.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SysFontText))]
[RequireComponent(typeof(MeshRenderer))]
public class CUSTOM_FadeSysFontText : InterruptibleToggleAnim
{
    public Action OnFadeOutFinish;
    public override void AnimationTick(float t)
    {
        SysFontText sysFontText = GetComponent<SysFontText>();
        sysFontText.FontColor = new Color(sysFontText.FontColor.r, sysFontText.FontColor.g, sysFontText.FontColor.b, t);
    }

    protected override void OnAnimationStart()
    {base.GetComponent<MeshRenderer>().enabled = true;}

    protected override void OnAnimationFinish()
    {
        if (State == ToggleState.Off)
        {
            base.GetComponent<MeshRenderer>().enabled = false;

            if (OnFadeOutFinish != null)
                OnFadeOutFinish();
        }
    }
}
