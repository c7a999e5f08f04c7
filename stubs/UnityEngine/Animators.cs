// Stand-in for Unity's Animator (with AnimatorStateInfo, AnimatorTransitionInfo) and legacy Animation: parameters and state names are kept, nothing moves.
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

    // There are no transitions, so no transition info names anything.
    public struct AnimatorTransitionInfo
    {
        public bool IsName(string name)
        {
            return false;
        }
    }

    public sealed class Animator : Behaviour
    {
        private const string BaseLayer = "Base Layer.";

        // Kept in a list, which Instantiate copies, so a copy has its own parameters.
        private List<Parameter> parameters = new List<Parameter>();
        private string currentState = string.Empty;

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

        // With no controller, a trigger is kept set and the state it names becomes the current one.
        public void SetTrigger(string name)
        {
            SetParameter(name, true);
            currentState = name;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            currentState = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(null);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return new AnimatorTransitionInfo();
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
