/*
 * Fades an audio source's volume in or out over Duration seconds, then fires an optional
 * completion trigger. OnEvent decides whether a fade is needed and starts the coroutine. The
 * component's own isPlaying flag keeps fades from overlapping and ends the loop.
 */
using System.Collections;
using UnityEngine;

public class CUSTOM_FadeAudio : ActionEvent
{
    [Header("Fades specified AudioSource (defaults to first attached to this GameObject)")]
	public AudioSource Audio;
	public FadeType Fade = FadeType.In;
	public float Duration = 1f;
	public TRIGGER_OnDirectEvent OnFadeComplete;

	public bool ResetVolumeIfAtTargetVolume;

	/// <summary>
	/// This is the component's fade-in-progress flag, not AudioSource.isPlaying. An OnEvent call
	/// during a fade is ignored.
	/// </summary>
	private bool isPlaying = false;

	public void Start()
	{
		if (Audio == null)
		{
			Audio = GetComponent<AudioSource>();
		}
	}

	public override void OnEvent()
	{
		if (!isPlaying)
		{
			// Lets a fade that is already at its target run again by first jumping to the opposite
			// end: 0 for fade-in, 1 for fade-out.
			if (ResetVolumeIfAtTargetVolume)
			{

				if (Fade == FadeType.In && Audio.volume >= 0.99f)
				{
					Audio.volume = 0f;
				}

				if (Fade == FadeType.Out && Audio.volume <= 0.01f)
				{
					Audio.volume = 1f;
				}
			}

			// Volumes within 0.01 of the target count as already there, so no fade starts and no
			// completion trigger fires.
			if ((Fade == FadeType.In && Audio.volume < 0.99f) || (Fade == FadeType.Out && Audio.volume > 0.01f))
			{
				isPlaying = true;
				if (Fade == FadeType.In && !Audio.isPlaying)
				{
					Audio.Play();
				}
				StartCoroutine(FadeInEnumerator());
			}
		}
	}

	private IEnumerator FadeInEnumerator()
	{
		while (isPlaying)
		{
			// Per-frame step: with Duration 1 at 60 fps, dv is about 0.0167, so a fade from 0
			// reaches 0.99 in about 60 frames.
			var dv = Time.deltaTime / Duration;

			// Fade is read on every pass, so changing it mid-fade changes direction.
			if (Fade == FadeType.In)
			{
				Audio.volume += dv;

				if (Audio.volume >= 0.99f)
				{
					isPlaying = false;
				}
				else
				{
					yield return new WaitForEndOfFrame();
				}
			}
			else
			{
				Audio.volume -= dv;

				if (Audio.volume <= 0.01f)
				{
					// A finished fade-out also stops playback.
					isPlaying = false;
					Audio.Stop();
				}
				else
				{
					yield return new WaitForEndOfFrame();
				}
			}
		}
		if (OnFadeComplete != null)
		{
			OnFadeComplete.ExternalActivate();
		}
	}

	public enum FadeType
	{
		In,
		Out
	}
}
