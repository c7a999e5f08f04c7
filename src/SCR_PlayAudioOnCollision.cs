/*
 * Plays a clip when a collision from an object with the filtered name, or from any object if the
 * filter is empty, beats MinForce in relative speed.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class SCR_PlayAudioOnCollision : MonoBehaviour, IOnCollide 
{
	public AudioClip AudioClip;
	public string FilterByName = string.Empty;

	[Header("The volume of playback is scaled between min and max force")]
	public float MinForce;
	public float MaxForce;

	AudioSource audioSource;

	public void Awake()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;
		audioSource.loop = false;
		audioSource.clip = AudioClip;
	}

	public void OnCollide(CollisionData data)
	{
		if(FilterByName == data.GameObject.name || FilterByName == string.Empty)
        {
			// Comparing squared values avoids a square root; a MinForce of zero or less lets every
			// hit through.
			if(MinForce <= 0f || MinForce * MinForce < data.Collision.relativeVelocity.sqrMagnitude)
			{
				float volume = data.Collision.relativeVelocity.magnitude;
				// Volume maps relative speed linearly from MinForce to MaxForce; e.g. min 2, max 6
				// and speed 4 give 0.5.
				volume = (volume - MinForce) / (MaxForce - MinForce);
				// A new hit can only raise the volume of a sound that is playing, and never
				// restarts it.
				if(audioSource.isPlaying && audioSource.volume < volume || ! audioSource.isPlaying)
				{
					audioSource.volume = volume;
				}
				if( ! audioSource.isPlaying)
				{
					audioSource.Play();
				}
			}
		}
	}
}
