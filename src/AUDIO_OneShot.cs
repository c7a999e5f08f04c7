/*
 * Plays one clip per event on an AudioSource it adds to itself. It draws clips from a pool so each
 * clip plays once before any repeats. InterruptType decides what happens when an event arrives
 * mid-playback: drop it, queue one clip for Update to start once the source falls silent, or cut
 * straight to the new clip.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalsExtensions;

public class AUDIO_OneShot : ActionEvent {
    public PlayAudioStyle Style;
    public AudioInterruptType InterruptType;

    public bool Loop;

    [HideInInspector]
    [SerializeField]
    AudioClip[] Clips = new AudioClip[0];
    AudioSource audioSource;
    List<AudioClip> unplayedClips = new List<AudioClip>();
    AudioClip playNext;

    public void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
    }

    public void Update()
    {
        if (InterruptType == AudioInterruptType.PlayOnceFinished && playNext != null)
        {
            if (!audioSource.isPlaying)
            {
                PlayClip(playNext);
                playNext = null;
            }
        }
    }

    public override void OnEvent()
    {
        if (Clips.Length == 0)
            return;

        // IgnoreIfPlaying drops the event outright. PlayOnceFinished drops it only when a clip is
        // already queued, so at most one clip waits. Any other value plays at once, replacing the
        // current clip.
        switch (InterruptType)
        {
            case AudioInterruptType.IgnoreIfPlaying:
                if (audioSource.isPlaying)
                    return;
                break;
            case AudioInterruptType.PlayOnceFinished:
                if (audioSource.isPlaying && playNext != null)
                    return;
                break;
            default:
                break;
        }

        // The pool refills only when empty. Example with clips A, B and C in Ordered style: events
        // play A, B, C, then the pool refills and A plays again.
        if (unplayedClips.Count == 0)
            Clips.ForEach(a => unplayedClips.Add(a));
        AudioClip nextClip = null;
        switch (Style)
        {
            case PlayAudioStyle.Ordered:
                nextClip = unplayedClips[0];
                unplayedClips.Remove(nextClip);
                break;
            case PlayAudioStyle.Random:
                nextClip = unplayedClips.RandomlySelectValue();
                // A pick that matches the clip just played is re-rolled once, which makes an
                // immediate repeat less likely but not impossible.
                if (nextClip == audioSource.clip)
                    nextClip = unplayedClips.RandomlySelectValue();
                unplayedClips.Remove(nextClip);
                break;
            default:
                break;
        }

        if (nextClip != null)
        {
            // Reaching here while playing means no clip is queued yet, so this fills the single
            // waiting slot.
            if (InterruptType == AudioInterruptType.PlayOnceFinished && audioSource.isPlaying)
            {
                playNext = nextClip;
            }
            else
            {
                PlayClip(nextClip);
            }
        }
    }

    void PlayClip(AudioClip clip)
    {
        audioSource.loop = Loop;
        audioSource.clip = clip;
        audioSource.Play();
    }
}
