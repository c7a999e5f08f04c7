/*
 * Plays random clips from sounds one after another: Start plays the first, and FixedUpdate plays
 * the next once the AudioSource has stopped.
 */
using UnityEngine;


public class AudioExterior : MonoBehaviour {
	
	public AudioClip myClip;
	private bool audioSwitch;
	
	public AudioClip[] sounds;
	public int chosenClip;
	public bool isPlaying;
	private bool audioFinished;
	
	
	// Use this for initialization
	void Start () {
	audioSwitch = false;
		PlayNextClip();
	}//Start
	
	void FixedUpdate()
	{
		if (isPlaying)
		{
			
			if(!GetComponent<AudioSource>().isPlaying)
			{
				audioFinished=true;
				isPlaying=false;
			}
			if (audioFinished)
			{
				audioFinished=false;
				// Setting this to false first means the toggle in PlayNextClip always lands on
				// true, so the play branch runs.
				audioSwitch=false;
				PlayNextClip();
			}
		}
	}
	
	void PlayNextClip()
	{
		audioSwitch=!audioSwitch;
		
		if (audioSwitch)
		{
			
			// The integer Random.Range excludes its max, giving 0 to Length-1. With an empty array
			// it returns 0, and the check below skips playback.
			chosenClip = Random.Range(0,sounds.Length);
			
			if (chosenClip<sounds.Length)
			{
				
				myClip = sounds[chosenClip];
				
				GetComponent<AudioSource>().PlayOneShot(myClip);
				isPlaying=true;
			}	
		}
		else
		{
				GetComponent<AudioSource>().Stop();
				
		}
	}
	
}//script
