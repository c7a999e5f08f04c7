/*
 * Three AnimType variants, each advancing a normalised Current by the step passed to Update and
 * reacting to OnToggle. Play-once runs from 0 to 1 and resets, loop wraps until it is toggled off,
 * and toggle moves between closed and open.
 */
using UnityEngine;

public class AnimType_PlayOnce : AnimType
{
	public bool IsPlaying;

	public override void Update(float deltaTime)
	{
		if (IsPlaying)
		{
			Current += deltaTime;
		}
		
		if (Current >= 1f)
		{
			IsPlaying = false;
			Current = 0;
		}
	}

	public override void OnToggle()
	{
		// Toggles during a run are ignored; once the run finishes, Current is reset to 0.
		if (!IsPlaying)
		{
			IsPlaying = true;
		}
	}

	public override bool IsAnimating()
	{
		return IsPlaying;
	}
}

public class AnimType_Loop : AnimType
{
	public bool IsPlaying;

	public override void Update(float deltaTime)
	{
		// After loop is toggled off, a partial cycle keeps running to 1 and then resets; e.g.
		// stopping at 0.7 continues to 1 before returning to 0.
		if (IsPlaying || (Current < 1 && Current > 0))
		{
			Current += deltaTime;
		}

		if (IsPlaying)
		{
			Current %= 1f;
		}
		else if (Current >= 1f)
		{
			Current = 0f;
		}
	}
	
	public override void OnToggle()
	{
		IsPlaying = !IsPlaying;
	}

	public override bool IsAnimating()
	{
		return IsPlaying;
	}
}

public class AnimType_Toggle : AnimType
{
	public AnimationState State = AnimationState.Closed;

	public override void Update(float deltaTime)
	{
		if (State.IsAnimating())
		{
			Current += deltaTime * (State.GetDirection() ? 1 : -1);
			
			// Current is not clamped, so a step can overshoot slightly past 1 or below 0.
			if ((State.GetDirection() && Current >= 1) || (!State.GetDirection() && Current <= 0))
			{
				State = (State.GetDirection() ? AnimationState.Open : AnimationState.Closed);
			}
		}
	}

	public override void OnToggle()
	{
		// Toggling partway through reverses direction from the current point rather than
		// restarting.
		State = (!State.GetDirection() ? AnimationState.OpenAnimating : AnimationState.ClosedAnimating);
	}

	public override bool IsAnimating()
	{
		return State.IsAnimating();
	}
}
