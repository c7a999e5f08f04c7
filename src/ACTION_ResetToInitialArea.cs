/*
 * Captures objects that start overlapping this area within 0.6 seconds of Start. For each one it
 * adds an empty holder at the object's position and rotation, a direct-event trigger, and a
 * rigidbody-to-target animation aimed at that holder. OnEvent later calls ExternalActivate on
 * every captured trigger that still exists.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(ITrigger))]
public class ACTION_ResetToInitialArea : PhysicsArea, IAction, IActionTrigger
{
    /// <summary>
    /// Window in fixed-time seconds, counted from Start. Overlaps that begin after it are ignored,
    /// so only objects present at the start are captured.
    /// </summary>
    private const float SetInitalTimeThreshold = 0.6f;
    private const float SetInitialAnimationTime = 1.0f;

    private List<TRIGGER_OnDirectEvent> initial = new List<TRIGGER_OnDirectEvent>();
    private float initalTime;
    public ResetToInitalAreaAnimationStyle AnimationStyle;

    public ACTION_ResetToInitialArea()
    {

    }

    public void Start()
    {
        initalTime = Time.fixedTime;
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        // Example: Start at fixedTime 2.0 and an overlap at 2.5 gives 0.5 < 0.6, so the object is
        // captured. An overlap at 2.7 gives 0.7 and is skipped.
        if ((Time.fixedTime - initalTime) < SetInitalTimeThreshold)
        {
            var initialObject = new GameObject("Initial Holder");
            initialObject.transform.position = overlapObject.transform.position;
            initialObject.transform.rotation = overlapObject.transform.rotation;
            // The holder is parented to this area, so the recorded pose moves with the area and is
            // destroyed with it.
            initialObject.transform.parent = this.transform;
            var trigger = overlapObject.gameObject.AddComponent<TRIGGER_OnDirectEvent>();
            var anim = overlapObject.gameObject.AddComponent<ANIM_RigidbodyToTarget>();
            anim.Duration = SetInitialAnimationTime;
            anim.TargetLocation = initialObject;

            // Only NoGravity changes the animation. Any other style leaves GravityScale at its
            // default of 1.
            switch(this.AnimationStyle)
            {
                case ResetToInitalAreaAnimationStyle.NoGravity:
                    anim.GravityScale = 0f;
                    break;
                default:
                    break;
            }

            initial.Add(trigger);
        }
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {

    }

    public void OnEvent()
    {
        // Triggers whose objects were destroyed compare equal to null under Unity's equality. They
        // are dropped before activation.
        initial.RemoveAll(a => a == null);
        initial.ForEach(a => a.ExternalActivate());
    }
}
