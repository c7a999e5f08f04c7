/*
 * A one-shot animation with no easing. It turns the object clockwise about its own position by
 * Degrees times the progress t.
 */
using UnityEngine;

public class CUSTOM_SpinCycle : Anim
{
	Quaternion initalRotation;

	public float Degrees = 60;

	protected sealed override LegacyAnimType GetAnimType()
	{
		return LegacyAnimType.PlayOnce;
	}

	protected override bool IsEasingEnabled()
	{
		return false;
	}

	public void Start()
	{
		initalRotation = transform.localRotation;
		// Shows the pose for t of 0 as soon as the object starts.
		AnimationTick(0);
	}

	public override void AnimationTick(float t)
	{
		// Resetting to the starting rotation first makes each tick an absolute angle, not an added
		// one. With Degrees 60, t of 0.5 gives 30 degrees clockwise from the start.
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
