/*
 * Base class for coroutine-driven animations. Play starts AnimateSelf, which advances Current by
 * frame time and normalises it by Duration. It can ease the result before passing a 0–1 value to
 * AnimationTick. GetAnimType decides what happens at each end: play-once snaps back to closed,
 * toggle stops, and loop reverses until it is stopped.
 */
using UnityEngine;
using System.Collections;

public abstract class Anim : ActionEvent
{
	[HideInInspector] public float Current;

	public GameObject Animate;
	public float Duration = 1f;

	internal AnimationState State;

	private bool stop;

	protected virtual void Awake()
	{	
		if (Animate == null)
		{
			Animate = gameObject;
		}
	}

	protected abstract LegacyAnimType GetAnimType();
	protected abstract bool IsEasingEnabled();
	public abstract void AnimationTick(float t);
	protected abstract void OnAnimationStart();
	protected abstract void OnAnimationFinish();

	public virtual void Play()
	{
		// With no argument the new direction is the opposite of the current one, so repeated calls
		// alternate between opening and closing.
		Play(!State.GetDirection());
	}

	public virtual void Play(bool forwards)
	{
		stop = false;

		// The request is ignored while an animation runs, or when GetDirection already matches the
		// requested direction.
		if (!State.IsAnimating() && State.GetDirection() != forwards)
		{
			State = (forwards ? AnimationState.OpenAnimating : AnimationState.ClosedAnimating);
			InternalOnAnimationStart();
			StartCoroutine(AnimateSelf());
		}
	}

	public void Stop()
	{
		// A running animation is only flagged and finishes at its next end; an idle one reports
		// finish at once.
		if (State.IsAnimating())
		{
			stop = true;
		}
		else
		{
			OnAnimationFinish();
		}
	}
	
	private IEnumerator AnimateSelf()
	{
		var direction = State.GetDirection();

		// The loop runs until Current passes Duration going forwards or 0 going backwards; one
		// frame can overshoot, and the clamp after the loop removes it.
		while ((direction && Current < Duration) || (!direction && Current > 0f))
		{
			Current += Time.smoothDeltaTime * (direction ? 1 : -1);
			var value = Current / Duration;

			if (IsEasingEnabled())
			{
				value = ApplyEasing(value);
			}

			value = Mathf.Clamp01(value);
			AnimationTick(value);

			yield return new WaitForEndOfFrame();
		}
		
		Current = Mathf.Clamp(Current, 0f, Duration);

		State = (direction ? AnimationState.Open : AnimationState.Closed);

		switch (GetAnimType())
		{
			case LegacyAnimType.PlayOnce:
				// Play-once resets to closed and zero after opening, so the next Play runs
				// forwards again instead of reversing.
				if (State == AnimationState.Open)
				{
					State = AnimationState.Closed;
					Current = 0f;
					InternalOnAnimationFinish();
				}
				break;

			case LegacyAnimType.Toggle:
				InternalOnAnimationFinish();
				break;

			case LegacyAnimType.Loop:
				if (!stop)
				{
					// Play with no argument reverses the direction, so the loop ping-pongs rather
					// than restarting from zero.
					Play();
				}
				else
				{
					InternalOnAnimationFinish();
				}
				break;
		}
		
		stop = false;
	}

	private void InternalOnAnimationStart()
	{
		OnAnimationStart();
	}

	private void InternalOnAnimationFinish()
	{
		OnAnimationFinish();
	}

	private float ApplyEasing(float value)
	{
		// Forwards uses 1-(1-v)² and backwards uses v²; at v = 0.5 these give 0.75 and 0.25.
		if (State.GetDirection())
		{
			value = 1f - value;
			value *= value;
			value = 1f - value;
		}
		else
		{
			value *= value;
		}

		return value;
	}

	public override void OnEvent()
	{
		Play();
	}

	public void PreWarm()
	{
		// Applies the pose for a resting state without starting the coroutine; a moving state is
		// left untouched.
		if (State == AnimationState.Closed)
		{
			AnimationTick(0f);
		}
		else if (State == AnimationState.Open)
		{
			AnimationTick(1f);
		}
	}
}
