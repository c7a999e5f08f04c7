/*
 * Plays a clip from sounds on the attached AudioSource when its TapGesture is tapped or its
 * SimplePanGesture starts, and stops playback on a later gesture. Start falls back to the
 * AudioSource's own clip when sounds is empty.
 */
using System;
using UnityEngine;

public class AudioScript:MonoBehaviour
{

	public AudioClip[] sounds;
    public bool shouldPlayAllTheTime;
	public bool loop;
	public bool playSoundsInOrder;
	private int soundIndex;

	private void Start()
	{
		if (sounds.Length == 0) sounds =  new[] { GetComponent<AudioSource>().clip };
	}

	private void OnEnable()
	{
		GetComponent<global::TouchScript.Gestures.TapGesture>().Tapped += playAudio;
		GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>().PanStarted += playAudio;
	}

	private void OnDisable()
	{
		GetComponent<global::TouchScript.Gestures.TapGesture>().Tapped -= playAudio;
		GetComponent<global::TouchScript.Gestures.Simple.SimplePanGesture>().PanStarted -= playAudio;
	}
	
	private void playAudio(object sender, EventArgs e)
	{
	    // A gesture plays a clip when the source is silent. While a clip plays, a gesture stops it
	    // unless shouldPlayAllTheTime is set, in which case it picks a new clip. A single looping
	    // clip is the exception: with loop and one clip, the first tap starts it and the next
	    // stops it.
	    if (!GetComponent<AudioSource>().isPlaying || (shouldPlayAllTheTime && !(loop && sounds.Length==1)) )
	    {
	        int ind;
	        //create random clip
	        if (playSoundsInOrder)
	        {
	            ind = soundIndex++;
	            if (soundIndex >=sounds.Length) soundIndex = 0;
	        }
	        else
	        {
	            ind = UnityEngine.Random.Range(0, sounds.Length);
	        }
	        var chosenClip = sounds[ind];
	        GetComponent<AudioSource>().clip = chosenClip;
	        GetComponent<AudioSource>().loop = loop;
	        GetComponent<AudioSource>().Play();
	    }
	    else
	    {
	        GetComponent<AudioSource>().Stop();
	    }
	}
	
}
