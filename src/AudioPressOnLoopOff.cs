/*
 * Plays a three-part sound on the required AudioSource: a start clip once, then a loop clip, then
 * an end clip. The on flag is the shared state. playAudio sets it and plays startSound, and Update
 * notices the source has gone silent while on is set and switches to loopSound on repeat.
 * stopAudio plays endSound and clears on. StartSound and DisableSound are parameterless wrappers
 * around the two handlers.
 */
using System;
using UnityEngine;

    [RequireComponent(typeof (AudioSource))]
    public class AudioPressOnLoopOff : MonoBehaviour
    {
        public AudioClip startSound;
        public AudioClip loopSound;
        public AudioClip endSound;
        private bool on;

        private void StartSound()
        {
            playAudio(null, null);
        }

        private void DisableSound()
        {
            stopAudio(null, null);
        }

        private void playAudio(object sender, EventArgs e)
        {
            if (!on)
            {
                on = true;

                GetComponent<AudioSource>().clip = startSound;
                GetComponent<AudioSource>().loop = false;
                if (startSound) GetComponent<AudioSource>().Play();
                else GetComponent<AudioSource>().Stop();
            }
        }

        public void Update()
        {
            // If startSound is missing, Stop leaves the source silent, so the loop begins on the
            // very next frame.
            if (on && !GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = loopSound;
                GetComponent<AudioSource>().loop = true;
                if (loopSound) GetComponent<AudioSource>().Play();
                else GetComponent<AudioSource>().Stop();
            }
        }

        private void stopAudio(object sender, EventArgs e)
        {
            if (on)
            {
                GetComponent<AudioSource>().clip = endSound;
                GetComponent<AudioSource>().loop = false;
                if (endSound) GetComponent<AudioSource>().Play();
                else GetComponent<AudioSource>().Stop();

                on = false;
            }
        }
    }
