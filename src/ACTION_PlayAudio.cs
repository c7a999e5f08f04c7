using UnityEngine;
using System.Linq;
using GlobalsExtensions;

[RequireComponent( typeof( AudioSource ) )]
public class ACTION_PlayAudio : ActionEvent {

	// Control randomization.
	public AudioClip[] Randomize = new AudioClip[0];
	public AudioClip[] Ordered = new AudioClip[0];

	// On trigger, the sound stops if it is playing and starts again immediately.
	// else false will tell the sound to replay if it has finished or is stopped!
	public bool InterruptIfPlaying = true;
	public bool PlayOnce;
	public bool IsLoop;

	bool hasPlayed;
	int orderedIndex;

	AudioSource audioSource{
		get{
			return GetComponent<AudioSource>();
		}
	}

	public override void OnEvent(){
		if( !PlayOnce || !hasPlayed ){
			hasPlayed = true;

			// Select clip.
			AudioClip clip = null;
			if( Randomize.Length > 0 ){
				clip = Randomize.RandomlySelectValue();
			}else if( Ordered.Length > 0 ){
				orderedIndex = orderedIndex % Ordered.Length;
				clip = Ordered[ orderedIndex ];
				orderedIndex = (orderedIndex + 1) % Ordered.Length;
			}

			// Set loop.
			audioSource.loop = IsLoop;

			// We can't restring the same sound! But we do need it to play if it stopped.
			bool doPlay = InterruptIfPlaying ? true : audioSource.clip != clip && clip != null;

			// If we are interrupting, then we need to allow the same sound.
			if( Randomize.Length > 0 && !InterruptIfPlaying && audioSource.isPlaying )
				doPlay = false;

			// This would pass the sound from A to A test which would always fail...
			if( !audioSource.isPlaying )
				doPlay = true;


			// And now...
			if( clip != null ){
				audioSource.clip = clip;
			}

			if( doPlay ){
				audioSource.Play();
			}
		}
	}
}
