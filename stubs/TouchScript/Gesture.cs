// Stand-in for the TouchScript library's gesture base: each frame (from its Update) it takes the pointers that begin on its
// object or a child of it (the collider under the pointer, through the camera), follows them until they end, and hands the
// changes to the gesture's rules. As in the library, gestures are exclusive: one that begins or is recognised fails the others
// that share its pointers and have not begun yet (press and release gestures neither fail others nor are failed).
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

        // A followed pointer: where it began, where it was last frame and where it is now.
        internal sealed class Tracked
        {
            internal int id;
            internal Vector2 start;
            internal Vector2 previous;
            internal Vector2 position;
            internal TouchPhase phase;
        }

        // Event subscriptions and touch state are not copied by Instantiate, as in Unity.
        [NonSerialized]
        internal GestureState state = GestureState.Possible;
        [NonSerialized]
        internal List<Touch> activeTouches = new List<Touch>();
        // Lost to another gesture or to its own rules: ignores its pointers until they have all ended.
        [NonSerialized]
        internal bool failed;
        [NonSerialized]
        internal readonly List<Tracked> tracked = new List<Tracked>();
        // The camera that saw the first pointer, for carrying screen points into the world.
        [NonSerialized]
        internal Camera pointerCamera;

        [field: NonSerialized]
        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public IList<Touch> ActiveTouches
        {
            get { return activeTouches.AsReadOnly(); }
        }

        // Press and release gestures take part beside any other.
        internal virtual bool Exclusive
        {
            get { return true; }
        }

        private void Update()
        {
            List<Pointer> pointers = Pointers.Current();
            List<Tracked> began = new List<Tracked>();
            List<Tracked> moved = new List<Tracked>();
            List<Tracked> ended = new List<Tracked>();
            foreach (Tracked t in tracked)
            {
                t.previous = t.position;
            }
            foreach (Pointer p in pointers)
            {
                Tracked t = Find(p.id);
                if (t != null)
                {
                    t.position = p.position;
                    t.phase = p.phase;
                    if (p.phase == TouchPhase.Ended || p.phase == TouchPhase.Canceled)
                    {
                        ended.Add(t);
                    }
                    else if (t.position != t.previous)
                    {
                        moved.Add(t);
                    }
                }
                else if (p.phase == TouchPhase.Began && Receives(p))
                {
                    t = new Tracked { id = p.id, start = p.position, previous = p.position, position = p.position, phase = p.phase };
                    tracked.Add(t);
                    began.Add(t);
                }
            }
            // A pointer that vanished without ending ends where it was last seen.
            foreach (Tracked t in tracked)
            {
                if (!ended.Contains(t) && !pointers.Exists(p => p.id == t.id))
                {
                    t.phase = TouchPhase.Ended;
                    ended.Add(t);
                }
            }
            if (began.Count == 0 && moved.Count == 0 && ended.Count == 0)
            {
                return;
            }
            RefreshTouches();
            if (began.Count > 0 && !failed)
            {
                TouchesBegan(began);
            }
            if (moved.Count > 0 && !failed)
            {
                TouchesMoved(moved);
            }
            if (ended.Count > 0)
            {
                foreach (Tracked t in ended)
                {
                    tracked.Remove(t);
                }
                RefreshTouches();
                if (!failed)
                {
                    TouchesEnded(ended);
                }
                if (tracked.Count == 0)
                {
                    failed = false;
                    state = GestureState.Possible;
                    pointerCamera = null;
                }
            }
        }

        // Switched off, the gesture lets its pointers go without a word.
        private void OnDisable()
        {
            tracked.Clear();
            activeTouches.Clear();
            failed = false;
            state = GestureState.Possible;
            pointerCamera = null;
        }

        private Tracked Find(int id)
        {
            foreach (Tracked t in tracked)
            {
                if (t.id == id)
                {
                    return t;
                }
            }
            return null;
        }

        // A beginning pointer is this gesture's when the collider under it is on this object or one of its children.
        private bool Receives(Pointer p)
        {
            Camera camera;
            Transform hit = Pointers.Hit(p, out camera);
            if (!IsOnThisObject(hit))
            {
                return false;
            }
            if (tracked.Count == 0)
            {
                pointerCamera = camera;
            }
            return true;
        }

        internal bool IsOnThisObject(Transform hit)
        {
            for (Transform t = hit; t != null; t = t.parent)
            {
                if (t == transform)
                {
                    return true;
                }
            }
            return false;
        }

        // Whether the pointer, where it is this frame, is still over this object.
        internal bool IsOver(Tracked t)
        {
            Camera camera;
            return IsOnThisObject(Pointers.Hit(new Pointer(t.id, t.position, t.phase), out camera));
        }

        private void RefreshTouches()
        {
            activeTouches.Clear();
            foreach (Tracked t in tracked)
            {
                activeTouches.Add(new Touch { fingerId = t.id, position = t.position, deltaPosition = t.position - t.previous, phase = t.phase });
            }
        }

        internal virtual void TouchesBegan(List<Tracked> began)
        {
        }

        internal virtual void TouchesMoved(List<Tracked> moved)
        {
        }

        internal virtual void TouchesEnded(List<Tracked> ended)
        {
        }

        // The centre of the followed pointers, now or a frame ago.
        internal Vector2 Center(bool previous)
        {
            Vector2 sum = Vector2.zero;
            foreach (Tracked t in tracked)
            {
                sum += previous ? t.previous : t.position;
            }
            return tracked.Count > 0 ? sum / tracked.Count : Vector2.zero;
        }

        // The screen point carried into the world, on the plane that faces the camera through this object.
        internal Vector3 ToWorld(Vector2 screen)
        {
            return Pointers.Project(pointerCamera, screen, transform.position);
        }

        // Gives up until its pointers have ended.
        internal void Fail()
        {
            failed = true;
        }

        // Begins (or is recognised): the other gestures that share a pointer and have not begun fail.
        internal void Begin(GestureState newState)
        {
            if (Exclusive)
            {
                foreach (Gesture other in FindObjectsOfType<Gesture>())
                {
                    if (other != this && other.Exclusive && !other.failed && other.state == GestureState.Possible && other.SharesPointer(this))
                    {
                        other.Fail();
                    }
                }
            }
            SetState(newState);
        }

        private bool SharesPointer(Gesture other)
        {
            foreach (Tracked t in tracked)
            {
                if (other.Find(t.id) != null)
                {
                    return true;
                }
            }
            return false;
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
        internal GestureStateChangeEventArgs(Gesture.GestureState state)
        {
            State = state;
        }

        public Gesture.GestureState State { get; private set; }
    }
}
