/*
 * Tilts an object about its local z axis and back again within one play-through, mapping progress
 * through a squared sine curve so the motion peaks halfway.
 */
using UnityEngine;


public class ANIM_PourAnimation : Anim
{
    public float AmountDegrees = 45;

    protected Quaternion targetInitalRotation;
    public void Start()
    {
        targetInitalRotation = Animate.transform.localRotation;
    }

    protected override LegacyAnimType GetAnimType()
    {
        return LegacyAnimType.PlayOnce;
    }

    protected override bool IsEasingEnabled()
    {
        return true;
    }

    public override void AnimationTick(float t)
    {
        // Example with AmountDegrees 45: t = 0.25 gives sin(π/4)² = 0.5, so 22.5 degrees; t = 0.5
        // peaks at 45, and t = 1 returns to 0.
        t = Mathf.Sin(t * Mathf.PI);
        t *= t;
        Animate.transform.localRotation = targetInitalRotation;
        Animate.transform.Rotate(0f, 0f, t * AmountDegrees);
    }

    protected override void OnAnimationStart()
    {
    }

    protected override void OnAnimationFinish()
    {
    }
}
