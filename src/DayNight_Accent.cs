 using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class DayNight_Accent : DayNightObject {
	public bool isDayAccent; // Check to set this object to be a Day accent, uncheck to be a Night Accent
	
	private const float minLightAmtToBeDay = 0.7f;		// To change if we need to make the accent fade earlier in the dayCycle
	public AudioClip clip;							// clip to play

	public float minInterval;				// minimum duration before the sound repeats (s)
	public float maxInterval;				// maximum duration before the sound repeats (s)
	private AudioSource audioSource;		// AudioSource component on this gameObject

	private float preTime;					// accumulator for when the sound was last played
	private float rand_interval;			// seconds to wait, drawn anew after each play
	
	private bool canPlay;					// if the sound can play or not
	private float volume;					// the AudioSource's volume, given back when a faded sound plays again

	/// <summary>
	/// Initialization. 
	/// </summary>
	public override void Start () {
		base.Start ();
		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.clip = clip;
		audioSource.loop = false;
		volume = audioSource.volume;
		rand_interval = UnityEngine.Random.Range (minInterval, maxInterval);
	}

	/// <summary>
	/// Every frame, check if enough time has elapsed since the last play and plays the
	/// sound. Fades out if conditions are not met.
	/// </summary>
	public void Update () {
		float curTime = Time.time - preTime;
		if (curTime > rand_interval && canPlay) {
			audioSource.volume = volume;
			audioSource.Play ();
			preTime = Time.time;
			rand_interval = UnityEngine.Random.Range (minInterval, maxInterval);
		}
		if (audioSource.isPlaying && !canPlay) {
			audioSource.volume -= 0.1f;
		}
	}

	
	/// <summary>
	/// Sets the active state of this accent object based on its thresholds and switch bools
	/// </summary>
	/// <param name="lightAmount">The current multiplier amount of how bright the day is (0..1)</param>
	/// <param name="t">The t value of the current day cycle (0..1)</param>
	protected override void DayNightCycleTick (float lightAmount, float t)
	{
		bool isDayTime = lightAmount >= minLightAmtToBeDay ? true : false;

		canPlay = isDayAccent == isDayTime;

	}
}
