// Stand-in for the TouchScript library's tap, press, release and flick gestures: each raises its event only when told to.
using System;

namespace TouchScript.Gestures
{
    public class TapGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Tapped;

        internal void RaiseTapped()
        {
            Raise(Tapped);
        }
    }

    public class PressGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Pressed;

        internal void RaisePressed()
        {
            Raise(Pressed);
        }
    }

    public class ReleaseGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Released;

        internal void RaiseReleased()
        {
            Raise(Released);
        }
    }

    public class FlickGesture : Gesture
    {
        [field: NonSerialized]
        public event EventHandler<EventArgs> Flicked;

        internal void RaiseFlicked()
        {
            Raise(Flicked);
        }
    }
}
