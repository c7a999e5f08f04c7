// Stand-in for the TouchScript library's gesture base: plain state; a recogniser drives it through the internal methods.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class Gesture : MonoBehaviour
    {
        public enum GestureState
        {
            Possible,
            Began,
            Changed,
            Ended
        }

        // Event subscriptions and touch state are not copied by Instantiate, as in Unity.
        [NonSerialized]
        internal GestureState state = GestureState.Possible;
        [NonSerialized]
        internal List<Touch> activeTouches = new List<Touch>();

        [field: NonSerialized]
        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public IList<Touch> ActiveTouches
        {
            get { return activeTouches.AsReadOnly(); }
        }

        // Moves the gesture to a new state and raises StateChanged.
        internal void SetState(GestureState newState)
        {
            state = newState;
            EventHandler<GestureStateChangeEventArgs> handler = StateChanged;
            if (handler != null)
            {
                handler(this, new GestureStateChangeEventArgs(newState));
            }
        }

        // Raises an EventArgs event of a subclass, if it has subscribers.
        internal void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class GestureStateChangeEventArgs : EventArgs
    {
        public GestureStateChangeEventArgs(Gesture.GestureState state)
        {
            State = state;
        }

        public Gesture.GestureState State { get; private set; }
    }
}
