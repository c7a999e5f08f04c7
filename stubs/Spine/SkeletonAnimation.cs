// Stand-in for the Spine runtime's SkeletonAnimation component: draws nothing; AnimationName reads and sets track 0 of its AnimationState.
using System;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    // Each component, and each copy Instantiate makes, has its own state; the starting animation is copied and applied on wake.
    [NonSerialized]
    public Spine.AnimationState state = new Spine.AnimationState();

    private string startingAnimation;
    private bool loop;

    public string AnimationName
    {
        get { return state.GetCurrentName(0); }
        set
        {
            startingAnimation = value;
            state.SetAnimation(0, value, loop);
        }
    }

    internal override void EngineAwake()
    {
        base.EngineAwake();
        if (startingAnimation != null && state.GetCurrentName(0) == null)
        {
            state.SetAnimation(0, startingAnimation, loop);
        }
    }
}
