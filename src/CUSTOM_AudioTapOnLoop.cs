/*
 * Each event toggles a sound on or off. Turning it on plays startSound once, and while it is on,
 * FixedUpdate plays loopSound on a loop whenever the source goes silent. This is how the loop
 * follows the start clip. Turning it off plays endSound once, or stops playback if endSound is
 * unset.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CUSTOM_AudioTapOnLoop: ActionEvent {
	
	public AudioClip startSound;
	public AudioClip loopSound;
	public AudioClip endSound;
	
	public bool on = false;
	
	protected void FixedUpdate ()
    {
        // This also restarts the loop if playback stops for any reason while on. An unset
        // loopSound turns this off.
        if (on && !GetComponent<AudioSource>().isPlaying && loopSound)
        {
			startLoop();
		}
    }
	
	public override void OnEvent ()
    {
		if (on == false)
        {
			GetComponent<AudioSource>().clip = startSound;
			
			GetComponent<AudioSource>().loop = false;
			
			if (startSound)
            {
				GetComponent<AudioSource>().Play();
			} 
            else
            {
				// With no startSound, playback stops and the next FixedUpdate goes straight into
				// the loop.
				GetComponent<AudioSource>().Stop();
			}
		}
        else
        {
			GetComponent<AudioSource>().clip = endSound;

			GetComponent<AudioSource>().loop = false;
			
			if (endSound)
            {
				GetComponent<AudioSource>().Play();
			} 
            else
            {
				GetComponent<AudioSource>().Stop();
			}
		}
		
		on = !on;
	}
	
	protected void startLoop ()
    {
		GetComponent<AudioSource>().clip = loopSound;
		
		GetComponent<AudioSource>().loop = true;
		
		GetComponent<AudioSource>().Play();
	}
}
