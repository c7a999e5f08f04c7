/*
 * Unmutes this object's AudioSource and plays it on each event.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CUSTOM_PlayRecord : ActionEvent
{

	public override void OnEvent()
	{
		gameObject.GetComponent<AudioSource>().mute = false;
		gameObject.GetComponent<AudioSource>().Play();
	}
}
