using UnityEngine;

//This script is to act as a way to play random sounds after a certain time

public class AudioManagerLegacy : MonoBehaviour {
	
	//AudioClips
	public AudioClip[] audioClips;
	public AudioClip randClip=null;
	private int randClipIndex;
	//Timer
	private float timer;
	
	
	public bool isActive=true;
	
	
	// Use this for initialization
	void Start () {
		//Timer
	
		timer = Time.time;
	}//Start
	
	void playRandomSound() {
		//Randomly play an audioclip from the AudioClips list if it is populated
		if (audioClips.Length >0)
		{
			randClipIndex = Random.Range(0,audioClips.Length);
			randClip = audioClips[randClipIndex];
			
			GetComponent<AudioSource>().PlayOneShot(randClip);
		}
		
		
	}//playRandomSound
	
	void FixedUpdate(){
	
	if (isActive)
		{
			float t = Time.time - timer;
			
			if(t>30.0f && t<=30.1f){
				playRandomSound();
				timer = Time.time;//Start timer over	
			}
		} 
		else
		{
			
			DisableSounds();
		}
	}
	
	public void EnableSounds(){
		
		timer = Time.time;
		isActive=true;
	}
	
	
	public void DisableSounds()
	{
		timer=0.0f;
		isActive=false;
		GetComponent<AudioSource>().Stop();
	}
	
}//script
