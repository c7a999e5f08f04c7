/*
 * Each fixed step, pushes overlapping bodies along the area's up axis. The push is scaled by how
 * far the body's lowest point lies above the area's origin: full at or below the origin, zero one
 * box height above it. On entry the object also gets extra linear and angular drag, removed on
 * exit or when the area is disabled. Box bodies are pushed at their lowest corner, so they can
 * tilt. Other bodies are pushed through their centre.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SCR_BuoyancyArea : SCR_ContainsArea
{
    /// <summary>
    /// Per-step strength is 184 × Force × fixedDeltaTime. For example, Force 1 at fixedDeltaTime
    /// 0.02 gives 3.68.
    /// </summary>
    protected virtual float LinearStrength { get { return 46f * 4f; } }
    protected virtual float LinearDrag { get { return 0.2f; } }
    protected virtual float AngularDrag { get { return 1.5f; } }

    public float Force = 1f;
    protected virtual bool MassDependent { get { return true; } }

    protected virtual bool RequireFullyOverlapping { get { return false; } }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        base.OverlapStart(overlapObject);
        overlapObject.AddPhysicsData(this, LinearDrag, AngularDrag);
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        base.OverlapEnd(overlapObject);
        overlapObject.RemovePhysicsData(this);
    }

    public void OnDisable()
    {
        // Loops over a snapshot so that OverlapEnd calls cannot alter the sequence being iterated.
        var save = new SCR_InGameObject[AnyOverlapping.Count];
        AnyOverlapping.CopyTo(save);

        foreach (var ob in save)
        {
            OverlapEnd(ob);
        }
    }

    public void FixedUpdate()
    {
        AnyOverlapping.RemoveAll(a => a == null);

        // Subclasses can restrict the push to fully overlapping objects.
        var current = RequireFullyOverlapping ? FullyOverlapping : AnyOverlapping;

        foreach (var obj in current)
        {
            var rigidbody = obj.GetComponent<Rigidbody2D>();

            var point = Vector2.zero;
            // MassDependent true multiplies by 1, and false multiplies by the body's mass. For
            // example, mass 3 with false triples the strength.
            var strength = LinearStrength * Force * Time.fixedDeltaTime * (MassDependent ? 1f : rigidbody.mass);

            var axis = (Vector2)GetComponent<Rigidbody2D>().transform.up;

            if (rigidbody.GetComponent<Collider2D>() is BoxCollider2D)
            {
                point = FindFarthestPointOnBoxAxis(rigidbody.GetComponent<Collider2D>() as BoxCollider2D, -axis);
            }
            else if (rigidbody.GetComponent<Collider2D>() is CircleCollider2D)
            {
                var circleCollider = rigidbody.GetComponent<Collider2D>() as CircleCollider2D;
                // Finds the area corner farthest along up, then the point on the line through it,
                // perpendicular to up, that is nearest the circle centre.
                var pointOnAxis = FindFarthestPointOnBoxAxis(GetComponent<Collider2D>() as BoxCollider2D, axis);
                var direction = new Vector2(-axis.y, axis.x);
                var projectPoint = pointOnAxis + Vector2.Dot(direction, rigidbody.position - pointOnAxis) * direction;
                var pointToBox = (projectPoint - rigidbody.position).normalized;
                // Flipped if needed so the direction points along -up, making the point the
                // circle's lowest point.
                pointToBox *= Mathf.Sign(Vector2.Dot(pointToBox, -axis));
                // Radius is scaled by the larger absolute lossy scale axis.
                point = rigidbody.position + pointToBox * circleCollider.radius * Mathf.Max(Mathf.Abs(circleCollider.transform.lossyScale.x), Mathf.Abs(circleCollider.transform.lossyScale.y));
            }

            var height = (GetComponent<Collider2D>() as BoxCollider2D).size.y * transform.lossyScale.y;
            // Example: box height 4 and lowest point 1 above the area origin gives 0.25, so the
            // force is 0.75 of strength. A point below the origin clamps to 0, giving full force.
            var multi = Vector2.Dot(axis, point - GetComponent<Rigidbody2D>().position) / height;
            multi = 1 - Mathf.Clamp01(multi);

            if (rigidbody.GetComponent<Collider2D>() is BoxCollider2D)
            {
                rigidbody.AddForceAtPosition(axis * strength * multi, point);
            }
            else
            {
                rigidbody.AddForce(axis * strength * multi);
            }
        }
    }

    /// <summary>
    /// Returns the world-space corner of the box that lies farthest along axis. It converts the
    /// axis into the box's local space, then keeps the unit corner with the smallest dot product
    /// against the reversed axis. On ties the earlier corner wins. The box's own Rigidbody2D
    /// handles the local and world conversions.
    /// </summary>
    private static Vector2 FindFarthestPointOnBoxAxis(BoxCollider2D box, Vector2 axis)
    {
        var scale = box.transform.lossyScale;

        var extends = new Vector2(box.size.x * scale.x * .5f, box.size.y * scale.y * .5f);

        var points = new Vector2[4];
        points[0] = new Vector2(-1, -1);
        points[1] = new Vector2(-1, 1);
        points[2] = new Vector2(1, 1);
        points[3] = new Vector2(1, -1);

        var localAxis = box.GetComponent<Rigidbody2D>().GetVector(-axis);
        localAxis.x /= extends.x;
        localAxis.y /= extends.y;

        Vector2 farthest = Vector2.zero;
        var far = float.PositiveInfinity;

        foreach (var p in points)
        {
            var dot = Vector2.Dot(p, localAxis);
            if (dot < far)
            {
                far = dot;
                farthest = p;
            }
        }

        return box.GetComponent<Rigidbody2D>().GetRelativePoint(new Vector2(farthest.x * extends.x, farthest.y * extends.y));
    }
}
