/*
 * On event, turns off looping on the target's AudioSource and stops it; a null target is skipped.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Custom_StopAudioOnObject : ActionEvent {
	
	public GameObject target;
	
	public override void OnEvent () {
		if(target != null)
		{
			target.GetComponent<AudioSource>().loop = false;
			target.GetComponent<AudioSource>().Stop();
		}
	}
}
