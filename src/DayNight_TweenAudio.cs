/*
 * Crossfades two looping clips with the day/night cycle. Start adds and starts one AudioSource per
 * clip, and each tick sets the day source's volume to the light amount and the night source's
 * volume to its complement.
 */
using UnityEngine;

public class DayNight_TweenAudio : DayNightObject 
{
	public AudioClip DayClip;
	public AudioClip NightClip;

	private AudioSource DaySource;
	private AudioSource NightSource;
    public override void Start()
    {
        base.Start();
        DaySource = gameObject.AddComponent<AudioSource>();
        NightSource = gameObject.AddComponent<AudioSource>();
        DaySource.clip = DayClip;
        NightSource.clip = NightClip;
        DaySource.loop = true;
        NightSource.loop = true;
        DaySource.Play();
        NightSource.Play();
    }

    protected override void DayNightCycleTick(float lightAmount, float t)
    {
		DaySource.volume = lightAmount;
        NightSource.volume = 1f - lightAmount;
    }
}
