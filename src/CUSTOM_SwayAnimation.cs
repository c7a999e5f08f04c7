/*
 * A play-once Anim with easing off, whose tick, start and finish hooks do nothing.
 */
using UnityEngine;

public class CUSTOM_SwayAnimation : Anim
{
	public float AmountDegrees;
	
	protected override LegacyAnimType GetAnimType() { return LegacyAnimType.PlayOnce; }
	protected override bool IsEasingEnabled() { return false; }
	public override void AnimationTick(float t) { }
	
	protected override void OnAnimationStart() {}
	
	protected override void OnAnimationFinish(){}
}
