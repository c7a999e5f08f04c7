/*
 * Door animation variant that bends a page mesh as it swings open or shut, moving the control
 * points of a Bezier mesh instead of turning a rigid door. Start records each control point's
 * world position and the world-space pivot. Every AnimationTick first puts the points back at
 * those positions, then rotates each point about the pivot by an angle that mixes animation
 * progress with a bend term. That bend term is scaled by how fast progress is changing. Easing is
 * switched off and the animation type is fixed to toggle.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider2D))]
public class ANIM_BookPageFlip : ANIM_OpenDoor
{
    public BezierMeshController PageGraphic;
    private List<Vector3> initalPoints;
    private Vector3 absolutePivot;

    public float BendY;
    float lastT;
    float velocity;
    float lerpVelocity;

    /// <summary>
    /// Returning false turns off the base class easing for this page.
    /// </summary>
    protected override bool IsEasingEnabled()
    {
        return false;
    }

    private Bounds Bounds
    {
        get
        {
            return Animate.GetComponent<Collider2D>() != null ? Animate.GetComponent<Collider2D>().bounds : Animate.GetComponent<Renderer>().bounds;
        }
    }

    private Vector3 RotateAxis
    {
        get
        {
            // Left and right pivots both rotate about the vertical axis. A bottom pivot rotates
            // about the horizontal axis, and any other pivot type keeps the vertical default.
            Vector3 axis = Vector3.up;
            switch (PivotType)
            {
                case DoorPivotType.Left:
                    axis = Vector3.up;
                    break;
                case DoorPivotType.Right:
                    axis = Vector3.up;
                    break;
                case DoorPivotType.Bottom:
                    axis = Vector3.right;
                    break;
            }
            return axis;
        }
    }

    protected override LegacyAnimType GetAnimType()
    {
        return LegacyAnimType.Toggle;
    }

    public override void Start()
    {
        base.Start();
        initalPoints = new List<Vector3>();
        for (int i = 0; i < PageGraphic.Points.Length; i++)
        {
            initalPoints.Add(PageGraphic.Points[i].position);
        }
        // Pivot is treated as an offset from this object's world position.
        absolutePivot = transform.position + Pivot;
    }

    private float BendAmountX(int vertexIndex)
    {
        switch (vertexIndex)
        {
            case 0:
                return 0;
            case 1:
                return 0.05f;
            case 2:
                return 1f;
            case 3:
                return 0f;
            case 4:
                return 0.05f;
            case 5:
                return 1f;
            case 6:
                return 0f;
            case 7:
                return 0.05f;
            case 8:
                return 1f;
        }
        return 0f;
    }

    /// <summary>
    /// Vertical weight for each control point, compared against BendY in AnimationTick. Indices
    /// past 8 count as 0.
    /// </summary>
    private float BendAmountY(int vertexIndex)
    {
        switch (vertexIndex)
        {
            case 0:
                return 1f;
            case 1:
                return 1f;
            case 2:
                return 1f;
            case 3:
                return 0.5f;
            case 4:
                return 0.5f;
            case 5:
                return 0.5f;
            case 6:
                return 0f;
            case 7:
                return 0f;
            case 8:
                return 0f;
        }
        return 0f;
    }

    /// <summary>
    /// Clears the velocity tracking, so the next tick starts the bend from rest.
    /// </summary>
    public void Reset()
    {
        lastT = 0;
        velocity = 0;
        lerpVelocity = 0;
    }

    public override void AnimationTick(float t)
    {
        base.AnimationTick(t);
        // Velocity is the change in progress since the last tick, smoothed with a 5% lerp, so the
        // bend builds up and relaxes gradually.
        velocity = t - lastT;
        lastT = t;
        lerpVelocity = Mathf.Lerp(lerpVelocity, velocity, 0.05f);

        for (int i = 0; i < PageGraphic.Points.Length; i++)
        {
            Transform g = PageGraphic.Points[i];
            // Reset positions.
            g.position = initalPoints[i];
            // Bend each point based on it's distance to the Y bend position.
            float targetAmountY = BendAmountY(i);
            // Points near BendY bend most. With BendY 0.5, a point of weight 0.5 gets 0.6 * 120 =
            // 72 times the smoothed velocity, a point of weight 1 gets 0.1 * 120 = 12 times, and
            // points 0.6 or more away get nothing.
            targetAmountY -= BendY;
            targetAmountY = (Mathf.Max(0, 0.6f - Mathf.Abs(targetAmountY)) * 120f) * lerpVelocity;   // Fade out far points from the bend position.
            // Rotate points around the pivot axis.
            float amount = targetAmountY * t;
            // Blends the bend angle toward plain progress by t itself, so the bend matters most
            // early and is gone by t = 1.
            amount = Mathf.Lerp(amount, t, t);
            // Near zero the angle is pulled almost fully to t. For example, at t = 0.005 the lerp
            // weight is 0.5, and at t = 0 the angle is 0.
            if (t < 0.01f)
            {
                amount = Mathf.Lerp(amount, t, 1f - (t * 100f));
            }
            // OpenAmount from the base class scales the final angle, which RotateAround takes in
            // degrees.
            g.RotateAround(absolutePivot, RotateAxis, amount * OpenAmount);
        }
    }

    float EaseInOutQuad(float t)
    {
        t /= 0.5f;
        if (t < 1)
        {
            return 0.5f * t * t;
        }
        t--;
        return -0.5f * (t * (t - 2) - 1);
    }

    /// <summary>
    /// Both overrides have no body, so the page adds no behaviour at animation start or finish.
    /// </summary>
    protected override void OnAnimationStart()
    {

    }

    protected override void OnAnimationFinish()
    {

    }
}
