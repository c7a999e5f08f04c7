/*
 * Moves the animated object from a helper body toward TargetLocation by lerping position and
 * rotation. OnEvent creates the helper with the owner's velocities, a scaled gravity and extra
 * drag. Because the helper keeps simulating, the lerp's start point drifts and slows. The owner is
 * made kinematic with zero gravity and registers physics data on the Dragging layer. On finish the
 * owner's kinematic flag becomes KinematicOnEnd, overlaps are ignored, the physics data is removed
 * and the helper is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class ANIM_RigidbodyToTarget : Anim
{
    /// <summary>
    /// Added to the owner's drag on the helper so that the lerp's moving start point comes to rest
    /// quickly.
    /// </summary>
    private const float ExtraLinearDrag = 10f;
    private const float ExtraAngularDrag = 5f;

    /// <summary>
    /// Helper object created on each OnEvent. Its simulated Rigidbody2D is the start point that
    /// AnimationTick reads.
    /// </summary>
    internal GameObject Begin;
    public GameObject TargetLocation;

    public bool KinematicOnEnd;
    public float GravityScale = 1f;

    public ANIM_RigidbodyToTarget()
    {

    }

    public override void OnEvent()
    {
        // An inactive object ignores the event and keeps its physics unchanged.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // A repeated event destroys the previous helper before making a new one.
        if (Begin != null)
        {
            Destroy(Begin);
        }

        Begin = new GameObject("Autogenerate - RigidbodyToTarget.Begin");
        var rigidbody = Begin.AddComponent<Rigidbody2D>();
        rigidbody.transform.position = transform.position;
        rigidbody.transform.rotation = transform.rotation;

        rigidbody.velocity = GetComponent<Rigidbody2D>().velocity;
        rigidbody.angularVelocity = GetComponent<Rigidbody2D>().angularVelocity;
        // Example: an owner gravity scale of 2 with GravityScale 0 gives the helper 0, so the
        // start point drifts without falling.
        rigidbody.gravityScale = GetComponent<Rigidbody2D>().gravityScale * GravityScale;
        rigidbody.drag = GetComponent<Rigidbody2D>().drag + ExtraLinearDrag;
        rigidbody.angularDrag = GetComponent<Rigidbody2D>().angularDrag + ExtraAngularDrag;

        // Zeroed before AddPhysicsData, so the gravity scale passed on the next line is 0 and not
        // the original value.
        GetComponent<Rigidbody2D>().gravityScale = 0;

        Animate.GetComponent<SCR_InGameObject>().AddPhysicsData(this, layer: LayerMask.NameToLayer("Dragging"), gravityScale: GetComponent<Rigidbody2D>().gravityScale);
        // Kinematic, so only AnimationTick moves the object while the animation runs.
        GetComponent<Rigidbody2D>().isKinematic = true;
        base.OnEvent();
    }

    protected override void OnAnimationStart()
    {
    }

    protected override void OnAnimationFinish()
    {
        GetComponent<Rigidbody2D>().isKinematic = KinematicOnEnd;
        GetComponent<SCR_InGameObject>().OverlapIgnore();
        Animate.GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
        Destroy(Begin);
    }

    protected override LegacyAnimType GetAnimType()
    {
        return LegacyAnimType.PlayOnce;
    }

    protected override bool IsEasingEnabled()
    {
        return true;
    }

    public override void AnimationTick(float t)
    {
        // At t = 0 the object sits on the helper and at t = 1 on the target.
        Animate.transform.position = Vector3.Lerp(Begin.transform.position, TargetLocation.transform.position, t);
        Animate.transform.rotation = Quaternion.Lerp(Begin.transform.rotation, TargetLocation.transform.rotation, t);
    }
}
