// Stand-in for Unity's Animator (with AnimatorStateInfo, AnimatorTransitionInfo) and legacy Animation: parameters and state names are kept, nothing moves;
// a change of state is a transition from the old state to the new one for a quarter of a second.
using System.Collections.Generic;

namespace UnityEngine
{
    // A state's name; it doubles as its tag, since there is no controller asset to give one.
    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        // Takes the bare state name or the "Layer.State" form.
        public bool IsName(string name)
        {
            return Animator.SameState(stateName, name);
        }

        public bool IsTag(string tag)
        {
            return Animator.SameState(stateName, tag);
        }
    }

    // Names the transition "From -> To" (either side bare or in the "Layer.State" form); outside a transition it names nothing.
    public struct AnimatorTransitionInfo
    {
        private readonly string from;
        private readonly string to;

        internal AnimatorTransitionInfo(string from, string to)
        {
            this.from = from;
            this.to = to;
        }

        public bool IsName(string name)
        {
            int arrow = name == null ? -1 : name.IndexOf(" -> ");
            return arrow >= 0 && Animator.SameState(from, name.Substring(0, arrow)) && Animator.SameState(to, name.Substring(arrow + 4));
        }
    }

    public sealed class Animator : Behaviour
    {
        private const string BaseLayer = "Base Layer.";

        // Kept in a list, which Instantiate copies, so a copy has its own parameters.
        private List<Parameter> parameters = new List<Parameter>();
        private const float TransitionTime = 0.25f;

        private string currentState = string.Empty;
        // The state left by the last change, and when the transition into the current one ends.
        private string previousState = string.Empty;
        private float transitionEnd = float.NegativeInfinity;

        private struct Parameter
        {
            public string Name;
            public object Value;
        }

        public float speed { get; set; } = 1f;
        public float playbackTime { get; set; }

        private void SetParameter(string name, object value)
        {
            Parameter p = new Parameter { Name = name, Value = value };
            int i = parameters.FindIndex(x => x.Name == name);
            if (i < 0)
            {
                parameters.Add(p);
            }
            else
            {
                parameters[i] = p;
            }
        }

        internal static bool SameState(string state, string name)
        {
            if (string.IsNullOrEmpty(state) || name == null)
            {
                return false;
            }
            return Strip(state) == Strip(name);
        }

        private static string Strip(string name)
        {
            return name.StartsWith(BaseLayer) ? name.Substring(BaseLayer.Length) : name;
        }

        public void SetBool(string name, bool value)
        {
            SetParameter(name, value);
        }

        public bool GetBool(string name)
        {
            int i = parameters.FindIndex(x => x.Name == name);
            return i >= 0 && parameters[i].Value is bool && (bool)parameters[i].Value;
        }

        public void SetInteger(string name, int value)
        {
            SetParameter(name, value);
        }

        public int GetInteger(string name)
        {
            int i = parameters.FindIndex(x => x.Name == name);
            return i >= 0 && parameters[i].Value is int ? (int)parameters[i].Value : 0;
        }

        // A new state is the current one at once (what it shows starts with the transition) and is also the next one until the transition ends.
        private void ChangeState(string stateName)
        {
            if (!SameState(currentState, stateName))
            {
                previousState = currentState;
                transitionEnd = Time.time + TransitionTime;
            }
            currentState = stateName;
        }

        // With no controller, a trigger is kept set and the state it names becomes the current one.
        public void SetTrigger(string name)
        {
            SetParameter(name, true);
            ChangeState(name);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            ChangeState(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(IsInTransition(layerIndex) ? currentState : null);
        }

        public bool IsInTransition(int layerIndex)
        {
            return Time.time < transitionEnd;
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return IsInTransition(layerIndex) ? new AnimatorTransitionInfo(previousState, currentState) : new AnimatorTransitionInfo();
        }
    }

    // Legacy animation: every clip asked for plays for one second (the clips themselves are not here).
    public sealed class Animation : Behaviour
    {
        private const float ClipLength = 1f;

        private bool playing;
        private float playStart;

        public bool isPlaying
        {
            get { return playing && Time.time < playStart + ClipLength; }
        }

        public bool Play()
        {
            playing = true;
            playStart = Time.time;
            return true;
        }

        public bool Play(string animation)
        {
            return Play();
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
