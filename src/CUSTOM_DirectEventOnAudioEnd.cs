/*
 * Sends the direct event as soon as the audio source is no longer playing after OnEvent is called.
 */
using UnityEngine;

public class CUSTOM_DirectEventOnAudioEnd : ACTION_DirectEvent
{
	[Header("Waits for audio to stop before sending event.")]
	public AudioSource Audio;

	private bool waiting;

	public void Start()
	{
		if (Audio == null)
		{
			Audio = GetComponent<AudioSource>();
		}
	}

	public override void OnEvent()
	{
		waiting = true;
	}

	public void Update()
	{
		// Polled every frame. If the audio is already stopped when OnEvent runs, the event fires
		// on the next Update.
		if (waiting && !Audio.isPlaying)
		{
			waiting = false;
			Event.ExternalActivate();
		}
	}
}
