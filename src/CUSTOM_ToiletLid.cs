/*
 * Drives a toggle animation that rotates Animate about z by up to AmountDegrees from its starting
 * rotation. When an opening or closing run begins, it fires the Open or Close direct-event trigger
 * to match.
 */
using UnityEngine;

public class CUSTOM_ToiletLid : Anim
{
    public TRIGGER_OnDirectEvent Open;
    public TRIGGER_OnDirectEvent Close;
    protected Quaternion targetInitalRotation;
    public float AmountDegrees = 80;



    public void Start() {
        // Captured once, and every tick rotates from this base, so turns never accumulate.
        this.targetInitalRotation = this.Animate.transform.localRotation;
    }

    protected override LegacyAnimType GetAnimType()
    {
        return LegacyAnimType.Toggle;
    }

    protected override bool IsEasingEnabled()
    {
        return false;
    }

    public override void AnimationTick(float t)
    {
        // Sine easing makes t = 0.5 become about 0.71, giving roughly 57 of the 80 degrees.
        t = Mathf.Sin(t * Mathf.PI/2);
        Animate.transform.localRotation = this.targetInitalRotation;
        this.Animate.transform.Rotate(0, 0, t * this.AmountDegrees);
    }

    protected override void OnAnimationStart()
    {
        if (State == AnimationState.Closing) {
            Close.ExternalActivate();
        }

        if (State == AnimationState.Opening) {
            Open.ExternalActivate();
        }
    }

    protected override void OnAnimationFinish()
    {
    }

    private void Flush()
    {

    }


}
