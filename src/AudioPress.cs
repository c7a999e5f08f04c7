/*
 * Starts a clip from sounds on the attached AudioSource when a PressGesture fires, and for looping
 * clips stops it when a ReleaseGesture fires. Each gesture is hooked only if its component exists,
 * and the release hook is added only when loop is set, so a non-looping clip plays to its end.
 * OnDisable applies the same checks when unhooking.
 */
using System;
using UnityEngine;

    public class AudioPress : MonoBehaviour
    {
        public AudioClip[] sounds;
        public bool loop;
        public bool playSoundsInOrder;
        private int soundIndex;

        private void OnEnable()
        {
            if (
                GetComponent<TouchScript.Gestures.PressGesture>())
                GetComponent<global::TouchScript.Gestures.PressGesture>().Pressed += playAudio;
            if (GetComponent<global::TouchScript.Gestures.ReleaseGesture>() &&
                loop)
                GetComponent<global::TouchScript.Gestures.ReleaseGesture>().Released += stopAudio;
        }

        private void OnDisable()
        {
            if (
                GetComponent<TouchScript.Gestures.PressGesture>())
                GetComponent<global::TouchScript.Gestures.PressGesture>().Pressed -= playAudio;
            if (GetComponent<global::TouchScript.Gestures.ReleaseGesture>() &&
                loop)
                GetComponent<global::TouchScript.Gestures.ReleaseGesture>().Released -= stopAudio;
        }

        private void playAudio(object sender, EventArgs e)
        {
            // A press while a clip is still sounding is ignored rather than restarting it.
            if (GetComponent<AudioSource>().isPlaying) return;
            int ind;
            //create random clip
            if (playSoundsInOrder)
            {
                // soundIndex advances and wraps to zero at the end, so clips play in array order,
                // round and round.
                ind = soundIndex++;
                if (soundIndex >= sounds.Length) soundIndex = 0;
            }
            else
            {
                ind = UnityEngine.Random.Range(0, sounds.Length);
            }
            var chosenClip = sounds[ind];
            GetComponent<AudioSource>().clip = chosenClip;
            GetComponent<AudioSource>().loop = loop;
            GetComponent<AudioSource>().Play();
        }

        private void stopAudio(object sender, EventArgs e)
        {
            GetComponent<AudioSource>().Stop();
        }
    }
