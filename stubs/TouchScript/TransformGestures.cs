// Stand-in for the TouchScript library's pan and scale gestures: continuous gestures recognised from the pointers the base
// follows, with their changes carried into the world on the plane that faces the camera through the object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures.Simple
{
    public class Transform2DGestureBase : Gesture
    {
        // Where the pointers' centre lies in the world.
        public Vector3 WorldTransformCenter { get; internal set; }

        // A world change as seen in the parent's space, where localPosition lives.
        internal Vector3 ToLocal(Vector3 worldDelta)
        {
            Transform parent = transform.parent;
            return parent == null ? worldDelta : parent.worldToLocalMatrix.MultiplyVector(worldDelta);
        }

        // The pointers have all ended: a begun gesture ends.
        internal override void TouchesEnded(List<Tracked> ended)
        {
            if (tracked.Count == 0 && (state == GestureState.Began || state == GestureState.Changed))
            {
                Finish();
            }
        }

        internal virtual void Finish()
        {
        }
    }

    public class SimplePanGesture : TouchScript.Gestures.PanGesture
    {
    }
}

namespace TouchScript.Gestures
{
    // Begins once the pointers' centre has moved MovementThreshold centimetres from where it began; then each move changes it,
    // and it ends when the pointers end. Beginning raises PanStarted and Panned with the whole movement so far.
    public class PanGesture : TouchScript.Gestures.Simple.Transform2DGestureBase
    {
        public float MovementThreshold { get; set; } = 0.5f;

        [field: NonSerialized]
        public event EventHandler<EventArgs> PanStarted;
        [field: NonSerialized]
        public event EventHandler<EventArgs> Panned;
        [field: NonSerialized]
        public event EventHandler<EventArgs> PanCompleted;

        public Vector3 LocalDeltaPosition { get; internal set; }
        public Vector3 WorldDeltaPosition { get; internal set; }

        [NonSerialized]
        private Vector2 startCenter;

        internal override void TouchesBegan(List<Tracked> began)
        {
            if (tracked.Count == began.Count)
            {
                startCenter = Center(false);
            }
        }

        internal override void TouchesMoved(List<Tracked> moved)
        {
            Vector2 center = Center(false);
            WorldTransformCenter = ToWorld(center);
            if (state == GestureState.Possible)
            {
                if ((center - startCenter).magnitude <= MovementThreshold * Pointers.DotsPerCentimeter)
                {
                    return;
                }
                SetDelta(startCenter, center);
                Begin(GestureState.Began);
                Raise(PanStarted);
                Raise(Panned);
                return;
            }
            SetDelta(Center(true), center);
            SetState(GestureState.Changed);
            Raise(Panned);
        }

        private void SetDelta(Vector2 from, Vector2 to)
        {
            WorldDeltaPosition = ToWorld(to) - ToWorld(from);
            LocalDeltaPosition = ToLocal(WorldDeltaPosition);
        }

        // The deltas of the last move stay readable in PanCompleted, as in the library.
        internal override void Finish()
        {
            SetState(GestureState.Ended);
            Raise(PanCompleted);
        }
    }

    // Follows two pointers: begins once the distance between them has changed by half a centimetre, then each change of it
    // changes the gesture; it ends when fewer than two pointers are left.
    public class ScaleGesture : TouchScript.Gestures.Simple.Transform2DGestureBase
    {
        private const float ScalingThreshold = 0.5f;

        // The scale change of the last step, 1 when unchanged.
        public float LocalDeltaScale { get; internal set; } = 1f;

        [NonSerialized]
        private float startDistance;

        internal override void TouchesBegan(List<Tracked> began)
        {
            if (tracked.Count >= 2 && tracked.Count - began.Count < 2)
            {
                startDistance = (tracked[1].position - tracked[0].position).magnitude;
            }
        }

        internal override void TouchesMoved(List<Tracked> moved)
        {
            if (tracked.Count < 2)
            {
                return;
            }
            float previous = (tracked[1].previous - tracked[0].previous).magnitude;
            float distance = (tracked[1].position - tracked[0].position).magnitude;
            WorldTransformCenter = ToWorld((tracked[0].position + tracked[1].position) / 2f);
            if (previous <= 0f || distance == previous)
            {
                return;
            }
            if (state == GestureState.Possible)
            {
                if (Mathf.Abs(distance - startDistance) <= ScalingThreshold * Pointers.DotsPerCentimeter)
                {
                    return;
                }
                LocalDeltaScale = startDistance > 0f ? distance / startDistance : distance / previous;
                Begin(GestureState.Began);
                return;
            }
            LocalDeltaScale = distance / previous;
            SetState(GestureState.Changed);
        }

        internal override void TouchesEnded(List<Tracked> ended)
        {
            if (tracked.Count < 2 && (state == GestureState.Began || state == GestureState.Changed))
            {
                Finish();
            }
        }

        internal override void Finish()
        {
            LocalDeltaScale = 1f;
            SetState(GestureState.Ended);
        }
    }
}
