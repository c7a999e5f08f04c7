/*
 * A toggle animation (open/closed) that can be turned around while it plays: Play(forwards) during
 * an opening or closing reverses it from where it is, instead of being ignored as in Anim.
 * OnAnimationStart is called when a run starts from rest, OnAnimationFinish once it comes to rest.
 * The easing is the same both ways (smoothstep), so a reversal does not jump.
 */
using System.Collections;
using UnityEngine;

public abstract class InterruptibleToggleAnim : Anim
{
    private bool isRunning;

    /// <summary>
    /// The side the last Play asked for: true for open.
    /// </summary>
    public bool IsTargetOpen { get; private set; }

    protected override LegacyAnimType GetAnimType()
    {
        return LegacyAnimType.Toggle;
    }

    protected override bool IsEasingEnabled()
    {
        return true;
    }

    public override void Play(bool forwards)
    {
        IsTargetOpen = forwards;

        if (State.IsAnimating())
        {
            // The running loop follows State, so this turns it around from the current progress.
            State = forwards ? AnimationState.OpenAnimating : AnimationState.ClosedAnimating;
            if (!isRunning)
            {
                Run();
            }
            return;
        }

        if (State.GetDirection() == forwards)
        {
            return;
        }

        State = forwards ? AnimationState.OpenAnimating : AnimationState.ClosedAnimating;
        OnAnimationStart();
        Run();
    }

    private void Run()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(AnimateToggle());
        }
        else
        {
            // No coroutine runs on an inactive object: go straight to the end.
            Finish(State.GetDirection());
        }
    }

    private IEnumerator AnimateToggle()
    {
        isRunning = true;
        while (State.IsAnimating())
        {
            bool direction = State.GetDirection();
            Current = Mathf.Clamp(Current + Time.smoothDeltaTime * (direction ? 1 : -1), 0f, Duration);

            if ((direction && Current >= Duration) || (!direction && Current <= 0f))
            {
                Finish(direction);
                break;
            }

            Tick(Current / Duration);
            yield return new WaitForEndOfFrame();
        }
        isRunning = false;
    }

    private void Finish(bool direction)
    {
        Current = direction ? Duration : 0f;
        Tick(direction ? 1f : 0f);
        State = direction ? AnimationState.Open : AnimationState.Closed;
        OnAnimationFinish();
    }

    private void Tick(float t)
    {
        t = Mathf.Clamp01(t);
        if (IsEasingEnabled())
        {
            t = t * t * (3f - 2f * t);
        }
        AnimationTick(t);
    }

    // Deactivating the object stops its coroutines; the run goes on from where it was when the
    // object is active again.
    protected virtual void OnDisable()
    {
        if (!gameObject.activeInHierarchy)
        {
            isRunning = false;
        }
    }

    protected virtual void OnEnable()
    {
        if (State.IsAnimating() && !isRunning)
        {
            Run();
        }
    }
}
