/*
 * Crossfades a day clip and a night clip by the day-night light level. Start adds both sources and
 * plays them, and after that only their volumes change.
 */
using UnityEngine;

public class CUSTOM_DayNightTweenAudio : DayNightObject
{
    public AudioClip DayClip;
    public AudioClip NightClip;
    public bool loopAudio;

    AudioSource DaySource;
    AudioSource NightSource;

    public override void Start()
    {
        base.Start();

        DaySource = gameObject.AddComponent<AudioSource>();
        NightSource = gameObject.AddComponent<AudioSource>();

        DaySource.clip = DayClip;
        NightSource.clip = NightClip;

        DaySource.loop = loopAudio;
        NightSource.loop = loopAudio;

        DaySource.Play();
        NightSource.Play();
    }

    protected override void DayNightCycleTick(float lightAmount, float t)
    {
        DaySource.volume = lightAmount;
        // The two volumes always sum to 1. At lightAmount 0.25, day plays at 0.25 and night at
        // 0.75.
        NightSource.volume = 1f - lightAmount;
    }

}
