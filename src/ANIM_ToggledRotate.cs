/*
 * Toggle animation that turns this object about its own Z axis by -Degrees * t from the rotation
 * recorded at Start. Every tick rebuilds the rotation from that recorded value, so angles never
 * add up across ticks.
 */
using UnityEngine;

public class ANIM_ToggledRotate : InterruptibleToggleAnim
{
    public float Degrees = 60f;
    private Quaternion initalRotation;

    public void Start()
    {
        initalRotation = transform.localRotation;
        AnimationTick(0f);
    }

    public override void AnimationTick(float t)
    {
        transform.localRotation = initalRotation;
        transform.RotateAround(transform.position, Vector3.forward, -Degrees * t);
    }

    protected override void OnAnimationStart()
    {
    }

    protected override void OnAnimationFinish()
    {
    }
}
