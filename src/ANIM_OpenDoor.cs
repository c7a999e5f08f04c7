/*
 * Swings a door-like object open and shut by rotating it about one of its edges in proportion to
 * animation progress. Start measures the object's size and records its starting local pose. Each
 * tick restores that pose and then applies a fresh rotation, so the angle never builds up across
 * ticks.
 */
using UnityEngine;


public class ANIM_OpenDoor : Anim {
    public DoorPivotType PivotType;
    public float OpenAmount = 120;

    protected Vector3 Pivot;

    protected override LegacyAnimType GetAnimType() {
        return LegacyAnimType.Toggle;
    }

	protected override bool IsEasingEnabled() {
		return true;
	}

    Vector3 targetInitalPosition;
    Quaternion targetInitalRotation;
    public virtual void Start() {
        // Bounds come from a 2D collider when one is present, otherwise from the Renderer, which
        // must then exist. Only the box's size is used, to place the hinge half a width or half a
        // height from the centre.
        Bounds bounds;
        if (Animate.GetComponent<Collider2D>() != null)
            bounds = Animate.GetComponent<Collider2D>().bounds;
        else
            bounds = Animate.GetComponent<Renderer>().bounds;

        switch (PivotType) {
            case DoorPivotType.Left:
                Pivot = new Vector3(-bounds.size.x / 2f, 0, 0);
                break;
            case DoorPivotType.Right:
                Pivot = new Vector3(bounds.size.x / 2f, 0, 0);
                break;
            case DoorPivotType.Bottom:
                Pivot = new Vector3(0, -bounds.size.y / 2f, 0);
                break;
            default:
                break;
        }

        targetInitalPosition = Animate.transform.localPosition;
        targetInitalRotation = Animate.transform.localRotation;
    }

    public override void AnimationTick(float t) {
        Animate.transform.localPosition = targetInitalPosition;
        Animate.transform.localRotation = targetInitalRotation;

        AdditiveAnimate(Animate.transform, t);
    }

    public void AdditiveAnimate(Transform animate, float t) {
        Vector3 rotationAxis = Vector3.up;
        // Example: OpenAmount 120 at t = 0.5 gives 60 degrees. A Right pivot negates this to -60,
        // so the door swings the other way. Pivot types without a case keep the up axis and a zero
        // offset.
        float rotationAngle = t * OpenAmount;
        switch (PivotType)
        {
            case DoorPivotType.Left:
                rotationAxis = Vector3.up;
                break;
            case DoorPivotType.Right:
                rotationAxis = Vector3.up;
                rotationAngle *= -1;
                break;
            case DoorPivotType.Bottom:
                rotationAxis = Vector3.right;
                break;
            default:
                break;
        }

        // The hinge point is this object's position plus the offset. AdditiveAnimate does not
        // reset the pose, so a direct call adds to whatever rotation the given transform already
        // has.
        animate.RotateAround(transform.position + Pivot, rotationAxis, rotationAngle);
    }
    protected override void OnAnimationStart() {
    }

    protected override void OnAnimationFinish() {
    }
}
