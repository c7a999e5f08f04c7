/*
 * Each event toggles the sound. Turning on plays startSound once, then Update switches to a
 * looping loopSound once startSound's length has passed. Turning off plays endSound once.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CUSTOM_LegacyToggleSoundLoop : ActionEvent
{
	public AudioClip startSound, loopSound, endSound;

	private bool isPlaying;
	private float startLoopTimer;

	public override void OnEvent()
	{
		isPlaying = !isPlaying;

		if(isPlaying)
		{
			// Counts down startSound's length; Update swaps in the loop when it goes below zero.
			startLoopTimer = startSound.length;
			GetComponent<AudioSource>().clip = startSound;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
		else
		{
			GetComponent<AudioSource>().clip = endSound;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
		}
	}

	private void Update()
	{
		// The clip check means the swap to loopSound happens only once. After that, the clip is no
		// longer startSound.
		if(isPlaying && GetComponent<AudioSource>().clip == startSound)
		{
			startLoopTimer -= Time.deltaTime;
			if(startLoopTimer < 0)
			{
				GetComponent<AudioSource>().clip = loopSound;
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
			}
		}
	}
}
