// Stand-in for the TouchScript library's tap, press, release and flick gestures, recognised from the pointers the base follows.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    // Recognised when every pointer that began on the object has ended, the last one still over the object.
    public class TapGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Tapped;

        internal override void TouchesEnded(List<Tracked> ended)
        {
            if (tracked.Count > 0)
            {
                return;
            }
            if (!IsOver(ended[ended.Count - 1]))
            {
                Fail();
                return;
            }
            Begin(GestureState.Ended);
            Raise(Tapped);
        }
    }

    // Recognised as soon as the first pointer begins on the object.
    public class PressGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Pressed;

        internal override bool Exclusive
        {
            get { return false; }
        }

        internal override void TouchesBegan(List<Tracked> began)
        {
            if (state != GestureState.Possible)
            {
                return;
            }
            Begin(GestureState.Ended);
            Raise(Pressed);
        }
    }

    // Recognised when every pointer that began on the object has ended, wherever it ends.
    public class ReleaseGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Released;

        internal override bool Exclusive
        {
            get { return false; }
        }

        internal override void TouchesEnded(List<Tracked> ended)
        {
            if (tracked.Count > 0)
            {
                return;
            }
            Begin(GestureState.Ended);
            Raise(Released);
        }
    }

    // Recognised when the pointers end after moving at least MinDistance centimetres within the last FlickTime seconds,
    // having first moved past MovementThreshold centimetres.
    public class FlickGesture : Gesture
    {
        private const float FlickTime = 0.1f;
        private const float MinDistance = 1f;
        private const float MovementThreshold = 0.5f;

        [field: NonSerialized]
        public event EventHandler<EventArgs> Flicked;

        [NonSerialized]
        private bool moving;
        [NonSerialized]
        private Vector2 movement;
        // Each frame's movement of the pointers' centre, with the time it happened.
        [NonSerialized]
        private readonly List<KeyValuePair<float, Vector2>> history = new List<KeyValuePair<float, Vector2>>();

        internal override void TouchesBegan(List<Tracked> began)
        {
            if (tracked.Count == began.Count)
            {
                moving = false;
                movement = Vector2.zero;
                history.Clear();
            }
        }

        internal override void TouchesMoved(List<Tracked> moved)
        {
            Vector2 delta = Center(false) - Center(true);
            history.Add(new KeyValuePair<float, Vector2>(Time.time, delta));
            movement += delta;
            if (movement.magnitude > MovementThreshold * Pointers.DotsPerCentimeter)
            {
                moving = true;
            }
        }

        internal override void TouchesEnded(List<Tracked> ended)
        {
            if (tracked.Count > 0)
            {
                return;
            }
            Vector2 recent = Vector2.zero;
            foreach (KeyValuePair<float, Vector2> step in history)
            {
                if (step.Key > Time.time - FlickTime - 1e-4f)
                {
                    recent += step.Value;
                }
            }
            history.Clear();
            if (!moving || recent.magnitude < MinDistance * Pointers.DotsPerCentimeter)
            {
                Fail();
                return;
            }
            Begin(GestureState.Ended);
            Raise(Flicked);
        }
    }
}
