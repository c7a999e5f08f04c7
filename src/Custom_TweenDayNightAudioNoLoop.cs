/*
 * Plays a day clip and a night clip once, both from start, and crossfades them by daylight. Night
 * volume follows darkness; day volume follows light but is muted below 0.7.
 */
using UnityEngine;


public class Custom_TweenDayNightAudioNoLoop : DayNightObject
{	
	public AudioClip DayClip;
	private AudioSource DaySource;

	public AudioClip NightClip;
	private AudioSource NightSource;
	
	public override void Start()
	{
		base.Start();
		DaySource = gameObject.AddComponent<AudioSource>();
		NightSource = gameObject.AddComponent<AudioSource>();
		
		DaySource.clip = DayClip;
		NightSource.clip = NightClip;
		
		DaySource.loop = false;
		NightSource.loop = false;
		
		if(DaySource != null)
			DaySource.Play();
		if(NightSource != null)
			NightSource.Play();

	}
		
	protected override void DayNightCycleTick(float lightAmount, float t)
	{
		// For example, light 0.5 gives day 0 and night 0.5, while 0.8 gives day 0.8 and night 0.2.
		if(lightAmount < 0.7f)
			DaySource.volume = 0;
		else
			DaySource.volume = lightAmount;
		NightSource.volume =( 1f-lightAmount);
	}
}
