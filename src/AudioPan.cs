/*
 * Plays one clip from sounds on the attached AudioSource when a pan gesture moves, and can stop it
 * when the pan ends. OnEnable hooks Panned and PanCompleted on a SimplePanGesture if one is
 * present, and otherwise on a PanGesture. The panning flag ties the two handlers together. The
 * first Panned event of a drag starts a clip and sets the flag, and later Panned events in that
 * drag return early. endPan clears the flag so the next drag can start a clip again.
 */
using System;
using UnityEngine;

    public class AudioPan : MonoBehaviour
    {
        public bool loop = true;
        public bool stopAfterPan = true;
        public AudioClip[] sounds;
        public bool playSoundsInOrder;
        private int soundIndex;
        private bool panning;

        private void OnEnable()
        {
            if (
                GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>())
            {
                GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>().Panned += playAudio;
                GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted += endPan;
            }
            else if (GetComponent<global::TouchScript.Gestures.PanGesture>())
            {
                GetComponent<global::TouchScript.Gestures.PanGesture>().Panned += playAudio;
                GetComponent<global::TouchScript.Gestures.PanGesture>().PanCompleted += endPan;
            }
        }

        private void OnDisable()
        {
            if (GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>())
            {
                GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>().Panned -= playAudio;
                GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted -= endPan;
            }
            else if (GetComponent<global::TouchScript.Gestures.PanGesture>())
            {
                GetComponent<global::TouchScript.Gestures.PanGesture>().Panned -= playAudio;
                GetComponent<global::TouchScript.Gestures.PanGesture>().PanCompleted -= endPan;
            }
        }

        private void playAudio(object sender, EventArgs e)
        {
            // Panned fires repeatedly during one drag, so this guard limits playback to one start
            // per drag.
            if (panning) return;
            int ind;
            //create random clip
            if (playSoundsInOrder)
            {
                ind = soundIndex++;
                // The index wraps to zero after the last clip, so with three clips successive
                // drags play 0, 1, 2, 0.
                if (soundIndex >= sounds.Length) soundIndex = 0;
            }
            else
            {
                ind = UnityEngine.Random.Range(0, sounds.Length);
            }
            AudioClip chosenClip = sounds[ind];
            GetComponent<AudioSource>().clip = chosenClip;
            GetComponent<AudioSource>().loop = loop;
            GetComponent<AudioSource>().Play();
            panning = true;
        }

        private void endPan(object sender, EventArgs e)
        {
            if (stopAfterPan && GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Stop();
            panning = false;
        }
    }
