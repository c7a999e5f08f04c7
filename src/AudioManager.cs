/*
 * Plays collision sounds scaled by how hard an in-game object was hit. It uses the object's own
 * clip when the object has a DATA_InGameObject, and the shared generic source otherwise. Each path
 * is rate-limited to one play per 0.05 s, and label attach and detach are forwarded to trigger
 * events.
 */
using System.Collections.Generic;
using UnityEngine;


public class AudioManager : MonoBehaviour {

	private const float MinRepeatDelayGeneric = 0.05f;
	private const float MinRepeatDelayCustom = 0.05f;
	public static AudioManager Instance;
	public AudioSource GenericCollision;
	public List<AudioClip> GenericCollisionClips;
	private float genericPrevPlay;
	private float customPrevPlay;

	public AudioSource CustomCollision;

	public TRIGGER_OnDirectEvent LabelAttachEvent;
	public TRIGGER_OnDirectEvent LabelDetachEvent;
	
	public void Awake()
	{
		// The last AudioManager to wake becomes the static Instance.
		Instance = this;
	}
	
	public void OnLabelAttach() {
		LabelAttachEvent.ExternalActivate();
	}
	
	public void OnLabelDetach() {
		LabelDetachEvent.ExternalActivate();
	}
	
	public void OnCollision(SCR_InGameObject ingame, Collision2D coll) {
		// Impact energy is the change in linear velocity times mass plus the change in angular
		// velocity times inertia, measured against the values stored on the object before the hit.
		var energyDifferential = (ingame.PreviousVelocity - ingame.GetComponent<Rigidbody2D>().velocity).magnitude *
		                         ingame.GetComponent<Rigidbody2D>().mass +
		                         Mathf.Abs(ingame.PreviousAngularVelocity - ingame.GetComponent<Rigidbody2D>().angularVelocity)*ingame.GetComponent<Rigidbody2D>().inertia;

		if (ingame.GetComponent<Rigidbody2D>().mass > 50f)
		{
			return;
		}

		// The energy is divided by 300 times the mass; e.g. mass 1 and a velocity change of 6
		// gives 0.02, just above the 0.01 cutoff.
		energyDifferential /= 300f*ingame.GetComponent<Rigidbody2D>().mass;
		
		if(energyDifferential > 0.01f && !ingame.GetComponent<Rigidbody2D>().isKinematic)
		{
			energyDifferential = Mathf.Clamp01(energyDifferential);
			
			DATA_InGameObject data = ingame.GetComponent<DATA_InGameObject>();
			bool isCustom = data != null;

			if (isCustom)
			{
				if (data.OnCollisionAudio == null)
				{
					return;
				}
				
				// A sound plays only if the new impact is at least as loud as the source's volume
				// or the source is idle; PlayOneShot lets clips overlap.
				if (CustomCollision.volume <= energyDifferential || !CustomCollision.isPlaying)
				{
					if(Time.time - customPrevPlay > MinRepeatDelayCustom)
					{
						CustomCollision.PlayOneShot(data.OnCollisionAudio, Mathf.Pow(energyDifferential, .9f));
						customPrevPlay = Time.time;
					}

				}
			}
			else
			{
				if (GenericCollision.volume <= energyDifferential || !GenericCollision.isPlaying)
				{
					// The volume is set even when the repeat delay then skips playback.
					GenericCollision.volume = energyDifferential;

					if(Time.time - genericPrevPlay > MinRepeatDelayGeneric)
					{
						GenericCollision.pitch = Random.Range(.97f, 1f);
						GenericCollision.Play();
						genericPrevPlay = Time.time;
					}
				}
			}
		}
	}
}
