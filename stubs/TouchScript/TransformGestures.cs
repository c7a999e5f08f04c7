// Stand-in for the TouchScript library's pan and scale gestures: plain state that a recogniser sets, events raised only when told to.
using System;
using UnityEngine;

namespace TouchScript.Gestures.Simple
{
    public class Transform2DGestureBase : Gesture
    {
        public Vector3 WorldTransformCenter { get; internal set; }
    }

    public class SimplePanGesture : TouchScript.Gestures.PanGesture
    {
    }

    public class SimpleScaleGesture : TouchScript.Gestures.ScaleGesture
    {
    }
}

namespace TouchScript.Gestures
{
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

        internal void RaisePanStarted()
        {
            Raise(PanStarted);
        }

        internal void RaisePanned()
        {
            Raise(Panned);
        }

        internal void RaisePanCompleted()
        {
            Raise(PanCompleted);
        }
    }

    public class ScaleGesture : TouchScript.Gestures.Simple.Transform2DGestureBase
    {
        // The scale change of the last step, 1 when unchanged.
        public float LocalDeltaScale { get; internal set; } = 1f;
    }
}
