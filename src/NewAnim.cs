/*
 * Drives an AnimType each frame and eases a smoothed copy, CurrentLerp, toward its Current before
 * passing it to AnimTick. OnAnimStart fires when the type starts animating. OnAnimFinish waits
 * until the smoothed value has caught up after the type stops.
 */
using UnityEngine;

public abstract class NewAnim : ActionEvent
{
	public GameObject Animate;
	public float Duration = 1f;

	public AnimType AnimType;
	protected float CurrentLerp;

	private bool wasAnimating;
	private bool animFinished;

	protected virtual void Awake()
	{	
		if (Animate == null)
		{
			Animate = gameObject;
		}
	}

	protected abstract AnimType GetAnimType();
	protected virtual float GetLerpSpeed() { return .05f; }
	protected virtual float GetLerpEpsilon() { return .0003f; }

	public abstract void AnimTick(float t);
	public abstract void OnAnimStart();
	public abstract void OnAnimFinish();

	public virtual void Start()
	{
		AnimType = GetAnimType();
	}

	public void Update()
	{
		// There is nothing to do once the smoothed value has caught up and the type is idle.
		if (CurrentLerp == AnimType.Current && !AnimType.IsAnimating())
		{
			return;
		}

		if (wasAnimating != AnimType.IsAnimating())
		{
			if (AnimType.IsAnimating())
			{
				if (!animFinished)
				{
					OnAnimStart();
				}
			}
			else
			{
				animFinished = true;
			}
		}

		wasAnimating = AnimType.IsAnimating();
		AnimType.Update(Time.smoothDeltaTime / Duration);

		var c = AnimType.Current - CurrentLerp;
		// The difference takes the shorter way around the 0–1 wrap; e.g. a target of 0.05 from
		// 0.95 gives -0.9, which becomes +0.1.
		if (Mathf.Abs(c) > .5f)
		{
			c = (1f - Mathf.Abs(c)) * -Mathf.Sign(c);
		}
		
		if (Mathf.Abs(c) <= GetLerpEpsilon())
		{
			CurrentLerp = AnimType.Current;

			if (animFinished)
			{
				animFinished = false;
				OnAnimFinish();
			}
		}
		else
		{
			// Each frame moves 5% of the remaining gap, unless the gap is within the epsilon,
			// where the value snaps.
			CurrentLerp = Mathf.Lerp(CurrentLerp, CurrentLerp + c, GetLerpSpeed());
		}

		CurrentLerp = (CurrentLerp + 1f)%1f;
		CurrentLerp = Mathf.Clamp01(CurrentLerp);
		AnimTick(CurrentLerp);
	}

	public override void OnEvent()
	{
		AnimType.OnToggle();
	}
}
