/*
 * On each tap of the attached TapGesture, toggles between playing a randomly chosen clip from
 * sounds as a one-shot and stopping the AudioSource, recording the pick in chosenClip and myClip.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AudioSimpleTap : MonoBehaviour {
    public AudioClip myClip;
    private bool audioSwitch;
    public AudioClip[] sounds;
    public int chosenClip;

    private void Start()
    {
        audioSwitch = false;
    }

    private void OnEnable()
    {
        GetComponent<TouchScript.Gestures.TapGesture>().Tapped += playAudio;
    }

    private void OnDisable()
    {
        GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= playAudio;
    }

    private void playAudio(object sender, EventArgs e)
    {
        // audioSwitch flips on every call, so odd calls play and even calls stop. Start resets it
        // to off.
        audioSwitch = !audioSwitch;
        if (audioSwitch)
        {
            //random
            chosenClip = Random.Range(0, sounds.Length);
            myClip = sounds[chosenClip];
            GetComponent<AudioSource>().PlayOneShot(myClip);
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    void Update()
    {
    }

}
