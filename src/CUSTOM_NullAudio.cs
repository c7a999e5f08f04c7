/*
 * Clears the clip on this object's AudioSource on each event.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CUSTOM_NullAudio : ActionEvent
{

	public override void OnEvent()
	{
		gameObject.GetComponent<AudioSource>().clip = null;
	}
}
