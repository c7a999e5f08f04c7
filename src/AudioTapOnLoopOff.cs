/*
 * Turns a start, loop and end sound on and off with taps of the attached TapGesture. toggleAudio
 * plays startSound or endSound depending on the public on flag, then flips the flag. FixedUpdate
 * watches for the source to fall silent while on is set, then starts loopSound on repeat through
 * startLoop.
 */
using System;
using UnityEngine;

    public class AudioTapOnLoopOff : MonoBehaviour
    {

     
        public AudioClip startSound;
        public AudioClip loopSound;
        public AudioClip endSound;

        public bool on;

        private void OnEnable()
        {
            GetComponent<global::TouchScript.Gestures.TapGesture>().Tapped += toggleAudio;
        }

        private void OnDisable()
        {
            GetComponent<global::TouchScript.Gestures.TapGesture>().Tapped -= toggleAudio;
        }

        public void toggleAudio(object sender, EventArgs e)
        {
            // on is read before it is flipped, so the first tap (on false) plays startSound and
            // the next tap plays endSound.
            if (!on)
            {
                GetComponent<AudioSource>().clip = startSound;
                GetComponent<AudioSource>().loop = false;
                if (startSound) GetComponent<AudioSource>().Play();
                else GetComponent<AudioSource>().Stop();
            }
            else
            {
                GetComponent<AudioSource>().clip = endSound;
                GetComponent<AudioSource>().loop = false;
                if (endSound) GetComponent<AudioSource>().Play();
                else GetComponent<AudioSource>().Stop();
            }

            on = !on;
        }

        protected void FixedUpdate()
        {
            // Without a loopSound, nothing follows the start clip.
            if (on && !GetComponent<AudioSource>().isPlaying && loopSound)
            {
                startLoop();
            }
        }

        protected void startLoop()
        {
            GetComponent<AudioSource>().clip = loopSound;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }
