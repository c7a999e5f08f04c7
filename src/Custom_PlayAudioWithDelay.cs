/*
 * On each event, waits delay seconds and then plays a clip on this object's AudioSource, with
 * looping set from IsLoop. It plays a random clip from Randomize if that array has any; otherwise
 * it plays the next clip from Ordered in rotation.
 */
using System.Collections;
using System.Collections.Generic;
using GlobalsExtensions;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Custom_PlayAudioWithDelay : ActionEvent
{
    public bool PlayOnce;
    public bool IsLoop;
    public float delay = 1.0f;
    public AudioClip[] Randomize;
    public AudioClip[] Ordered;

    private bool hasPlayed;
    private int orderedIndex = 0;

    public override void OnEvent() {
        StartCoroutine(playAudio());
    }

    private IEnumerator playAudio() {
        yield return new WaitForSeconds(this.delay);
        // This is checked after the wait, so when PlayOnce is set, only the first pending event to
        // finish plays.
        if (!this.PlayOnce || !hasPlayed) {
            this.hasPlayed = true;
            if (Randomize.Length > 0) {
                this.gameObject.GetComponent<AudioSource>().clip = this.Randomize.RandomlySelectValue();
            } else if (Ordered.Length > 0) {
                this.gameObject.GetComponent<AudioSource>().clip = this.Ordered[this.orderedIndex];
                // The index wraps around, so with three clips the order is 0, 1, 2, 0; with both
                // arrays empty, the source's existing clip plays.
                this.orderedIndex = (this.orderedIndex + 1) % this.Ordered.Length;
            }
            this.gameObject.GetComponent<AudioSource>().loop = this.IsLoop;
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
