/*
 * Each frame, reads the Animator's current state on one layer. When that state carries one of
 * StateTags and the tag differs from the last one played, it plays the clip at the same index,
 * looping or one-shot according to isLooping. All three arrays are indexed together, so AudioClips
 * and isLooping need at least StateTags.Length entries.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioMapSoundToStatemachine : MonoBehaviour
{
	public string[] StateTags;
	public AudioClip[] AudioClips;
	public bool[] isLooping;
	string currentState;
	/// <summary>
	/// Starts at 0, the base layer; nothing in this class assigns it.
	/// </summary>
	protected int animatorLayerIndex;
	private Animator animator;
	private int numOfStates;
	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator> ();
		currentState = string.Empty;
		// The count is taken once here, so tags added to StateTags later are never checked.
		numOfStates = StateTags.Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//if animator is not NULL
		if (animator) {
			for (int x = 0; x < numOfStates; x++) {
				//store the current animation state into "stateInfo"
				AnimatorStateInfo animationStateInfo = animator.GetCurrentAnimatorStateInfo (animatorLayerIndex);
				string tag = StateTags [x];
				//check if the statInfo is equal to animation that has the associated tag
				if (animationStateInfo.IsTag (tag) && currentState != tag) {
					//if it is play the sound
					GetComponent<AudioSource> ().clip = AudioClips [x];
					if (isLooping [x]) {
						GetComponent<AudioSource> ().loop = true; 
						GetComponent<AudioSource> ().Play ();
					} else {
						GetComponent<AudioSource> ().loop = false; 
						GetComponent<AudioSource> ().PlayOneShot (AudioClips [x]);
					}
					// Recording the tag stops the clip from restarting while the state keeps that
					// tag.
					currentState = tag;
				}
			}
		}
	}
}
