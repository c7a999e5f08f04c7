/*
 * Mutes this object's AudioSource on each event; it does not stop playback.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CUSTOM_AudioMute : ActionEvent
{
	public override void OnEvent()
	{
		gameObject.GetComponent<AudioSource>().mute = true;
	}
}
