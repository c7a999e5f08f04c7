// Stand-in for the TouchScript library's transformer component, which a scene puts beside a pan gesture so that the object
// follows the finger. No script names it; the scenes held it (the tests build it where a scene would).
using System;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript.Behaviors
{
    public class Transformer2D : MonoBehaviour
    {
        private void OnEnable()
        {
            PanGesture pan = GetComponent<PanGesture>();
            if (pan != null)
            {
                pan.Panned += HandlePanned;
            }
        }

        private void OnDisable()
        {
            PanGesture pan = GetComponent<PanGesture>();
            if (pan != null)
            {
                pan.Panned -= HandlePanned;
            }
        }

        private void HandlePanned(object sender, EventArgs e)
        {
            transform.localPosition += ((PanGesture)sender).LocalDeltaPosition;
        }
    }
}
