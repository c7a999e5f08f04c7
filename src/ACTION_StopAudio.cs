using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
// Simply stops the audio if it is playing to the user.
public class ACTION_StopAudio : ActionEvent
{
	public override void OnEvent()
	{
		gameObject.GetComponent<AudioSource>().Stop();
	}
}
