/*
 * Sorts the four animation states into moving versus resting, and into heading toward or at open
 * versus heading toward or at closed.
 */
using UnityEngine;

public static class AnimationStateExtensions
{
    public static bool IsAnimating(this AnimationState self)
    {
        return self == AnimationState.Closing || self == AnimationState.Opening;
    }

    public static bool IsOpenOrClosed(this AnimationState self)
    {
        return self == AnimationState.Open || self == AnimationState.Closed;
    }

    /// <summary>
    /// True for Opening and Open, so Closing and Closed both count as the closed direction.
    /// </summary>
    public static bool GetDirection(this AnimationState self)
    {
        return self == AnimationState.Opening || self == AnimationState.Open;
    }
}
