/*
 * Runs a timed washing cycle for the clothes it contains. StartWashing(true) stamps the start
 * time, starts a cycle on each contained item and plays the start sound. FixedUpdate switches to
 * the looping sound once the start clip ends. After washingTime seconds it empties the list, stops
 * washing with the end sound and triggers the door's animation.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (AudioSource))]
public class WashingMachine : ResetObject {

	public WashingDoor door;
	public float washingTime = 5;
	public bool isWashing;

	private float washingTimer;

	public bool isDoorOpen = true;
	
	public AudioClip startSound;
	public AudioClip loopSound;
	public AudioClip endSound;
	
	[HideInInspector] public LinkedList<LaundryClothes> containing = new LinkedList<LaundryClothes>();
	
	// Use this for initialization
	void Start () {
		GetComponent<Collider>().enabled = false;
	}
	
	void FixedUpdate () {
		// washingTimer holds the start time; zero means no cycle is running.
		if (washingTimer > 0) {
			float totalTime = Time.time - washingTimer;
			// WASHING
			if (totalTime > washingTime) {
				// Clear container
				containing.Clear();
				StartWashing(false);
				door.BeginDoorAnimation();
			}
		}
		if (isWashing && GetComponent<AudioSource>().clip == startSound && !GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = loopSound;
			GetComponent<AudioSource>().Play();
		}
	}
	
	public void StartWashing(bool shouldWash) {
		if (shouldWash) {
			isWashing = true;
			washingTimer = Time.time;
			
			// Time to start washing
			foreach (LaundryClothes clothing in containing) {
				clothing.StartCycle(this);
			}

			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().clip = startSound;
			GetComponent<AudioSource>().Play();
		}
		else {
			isWashing = false;
			washingTimer = 0;

			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().clip = endSound;
			GetComponent<AudioSource>().Play();
		}
	}

	public override void Enable() {
		GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// A reset stops the audio without playing the end sound and leaves the containing list
	/// untouched.
	/// </summary>
	public override void Reset() {
		washingTimer = 0;
		isWashing = false;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Stop();
		GetComponent<Collider>().enabled = false;
		door.OpenDoor(true);
	}
}
