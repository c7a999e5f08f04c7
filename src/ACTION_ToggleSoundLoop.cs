/*
 * Action event that toggles a start, loop and end sound sequence using two audio sources added in
 * Awake. Turning it on plays the start clip, then crossfades into the looping clip before the
 * start clip ends. Turning it off crossfades from whatever is playing into the end clip. Each
 * toggle stops the other sequence's coroutine by name. primary names the source currently meant to
 * be heard, and secondary is the other one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ACTION_ToggleSoundLoop : ActionEvent
{
    public float CrossfadeDuration = 1f;
    public AudioClip StartSound;
    public AudioClip LoopSound;
    public AudioClip EndSound;

    private bool isPlaying;
    private AudioSource audio0;
    private AudioSource audio1;
    private AudioSource primary;
    private AudioSource secondary { get { return primary == audio0 ? audio1 : audio0; } }

    public void Awake()
    {
        audio0 = gameObject.AddComponent<AudioSource>();
        audio1 = gameObject.AddComponent<AudioSource>();
        audio0.loop = false;
        audio1.loop = false;
        primary = audio0;
    }

    public override void OnEvent()
    {
        isPlaying = !isPlaying;

        if (isPlaying)
        {
            StopCoroutine("OnEndEnumerator");
            StartCoroutine("OnEventEnumerator");
        }
        else
        {
            StopCoroutine("OnEventEnumerator");
            StartCoroutine("OnEndEnumerator");
        }
    }

    private IEnumerator OnEndEnumerator()
    {
        // Switches to the idle source, so the end clip fades in while the old primary fades out.
        primary = secondary;
        // A zero duration means no fade: the end clip starts at full volume and the old source is
        // muted at once.
        primary.volume = CrossfadeDuration == 0f ? 1 : 0;
        primary.clip = EndSound;
        primary.loop = false;
        primary.Play();
        secondary.volume = CrossfadeDuration == 0 ? 0f : secondary.volume;

        float t = 0f;
        while (t < CrossfadeDuration)
        {
            t += Time.deltaTime;
            var delta = Time.deltaTime / CrossfadeDuration;
            primary.volume = Mathf.Clamp01(primary.volume + delta);
            secondary.volume = Mathf.Clamp01(secondary.volume - delta);
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator OnEventEnumerator()
    {
        primary.volume = 1f;
        primary.clip = StartSound;
        primary.loop = false;
        primary.Play();
        // Waits until the start clip has CrossfadeDuration seconds left. For example, with a 4 s
        // clip and a 1 s fade, the loop starts at 3 s.
        yield return new WaitForSeconds(primary.clip.length - CrossfadeDuration);

        secondary.volume = CrossfadeDuration == 0 ? 1 : 0;
        secondary.clip = LoopSound;
        secondary.loop = true;
        secondary.Play();

        float t = 0f;
        while (t < CrossfadeDuration)
        {
            t += Time.deltaTime;
            primary.volume = 1f - (t / CrossfadeDuration);
            secondary.volume = t / CrossfadeDuration;
            yield return new WaitForEndOfFrame();
        }

        // After the fade, the loop source becomes primary, so a later off event fades the loop
        // out.
        primary = secondary;
    }
}
