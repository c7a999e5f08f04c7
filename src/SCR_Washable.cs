/*
 * An object that gets clean when it is dragged around inside a wash area whose name matches. While
 * it is dragged and overlapping such an area, FixedUpdate turns the distance moved into
 * cleanedAmount, from 0 to 1, and fades the dirty sprites to match. At set steps of progress it
 * fires the washing audio and effect triggers. Start makes sure one audio object exists per audio
 * clip, found by its global event name, and builds the triggers.
 */
using UnityEngine;
using GlobalsExtensions;
using System.Collections.Generic;
using System.Linq;

public class SCR_Washable : MonoBehaviour, IOnPhysicsOverlapEnd, IOnPhysicsOverlapStart
{
	/// <summary>
	/// Progress per unit of distance moved: 50 units of movement cleans the object fully.
	/// </summary>
	public const float CleanSpeedToDistance = 0.02f;
	public const float PlayWashingAudioInterval = 0.05f;

	public const string Prefab_WashingAudio = "WashingAudio";
	public const string Prefab_WashableEffects = "WashableEffect";

	[Tooltip("Ensure the trigger object:\nHas it's layer set to CollideWithDragging\nHas an SCR_InGameObject attached\nHas Is Kinematic set to true\nHas Is Trigger set to true")]
	[Header("The trigger this object can be washed in")]
	public string WashAreaName;
	public GameObject CleanGraphic;
	public GameObject DirtyGraphic;
	public AudioClip WashingAudioLoop;
	
	ACTION_ToggleFromList toggleFromList;
	/// <summary>
	/// 0 means fully dirty and 1 fully clean; UpdateGraphic clamps it to that range.
	/// </summary>
	float cleanedAmount = 0;

	TRIGGER_OnDirectEvent washAudioEvent;
	TRIGGER_OnDirectEvent washableEffect;

	Vector3 lastPosition;
	List<SCR_InGameObject> overlapping = new List<SCR_InGameObject>();
	
	public void Start()
	{
		if(WashingAudioLoop != null)
		{
			// Looks for the audio object by event name, so washables with the same clip share one
			// generated object.
			var audio = FindObjectsOfType<TRIGGER_OnGlobalEvent>()
				.FirstOrDefault(a => a.EventName == WashAudioGlobalEvent);
			
			if(audio == null)
			{
				audio = PrefabData.InstantiatePrefab(Prefab_WashingAudio, null)
					.GetComponent<TRIGGER_OnGlobalEvent>();
				
				audio.name = "WashingAudio " + WashingAudioLoop.name + " (Generated)";
				
				audio.GetComponent<AudioSource>().clip = WashingAudioLoop;
				audio.EventName = WashAudioGlobalEvent;
			}
		}

		// Instantiate the washable effect
		washableEffect = PrefabData.InstantiatePrefab(Prefab_WashableEffects, transform).GetComponent<TRIGGER_OnDirectEvent>();

		washAudioEvent = gameObject.AddComponent<TRIGGER_OnDirectEvent>();
		// The event name is set only when there is a clip, because WashAudioGlobalEvent reads the
		// clip's name.
		ACTION_GlobalEvent sendGlobalEvent = gameObject.AddComponent<ACTION_GlobalEvent>();
		if(WashingAudioLoop != null)
			sendGlobalEvent.EventName = WashAudioGlobalEvent;

		// Both graphics stay active; the dirty one covers the clean one and fades out by alpha.
		CleanGraphic.SetActive(true);
		DirtyGraphic.SetActive(true);

		UpdateGraphic();
	}

	public void FullyClean()
	{
		cleanedAmount = 1;
		UpdateGraphic();
	}

	private string WashAudioGlobalEvent { get { return ("onWashDishesAudio " + WashingAudioLoop.name); } }

	private void UpdateGraphic()
	{
		cleanedAmount = Mathf.Clamp01(cleanedAmount);

		var colleys = DirtyGraphic.GetComponentsInChildren<SpriteRenderer>();

		foreach (var col in colleys) {
			col.SetAlpha(1 - cleanedAmount);
		}
	}

	public void FixedUpdate()
	{
		// Cleaning happens only while overlapping a wash area, not yet fully clean, and on the
		// "Dragging" layer.
		if(overlapping.Count > 0 && cleanedAmount < 1)
			if(gameObject.layer == LayerMask.NameToLayer("Dragging"))
		{
			var delta = (lastPosition - transform.position).magnitude;
			var pre = cleanedAmount;

			cleanedAmount += delta * CleanSpeedToDistance;

			// Fires when the progress crosses a multiple of 0.05, where the remainder wraps
			// around. For example, going from 0.049 to 0.051 gives remainders 0.049 and 0.001, so
			// it fires.
			if(delta > 0 && cleanedAmount % PlayWashingAudioInterval <= pre % PlayWashingAudioInterval)
			{
				washAudioEvent.ExternalActivate();
				washableEffect.ExternalActivate();
			}

			lastPosition = transform.position;
			UpdateGraphic();
		}
	}
	
	public void OnPhysicsOverlapStart(SCR_InGameObject overlapObject)
	{
		if(AllowObjectOfName(overlapObject))
			if(!overlapping.Contains(overlapObject))
			{
				// Resets the last position when the first area is entered, so movement outside any
				// area is not counted.
				if(overlapping.Count == 0)
					lastPosition = transform.position;
				overlapping.Add(overlapObject);
			}
	}

	public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject)
	{
		if(AllowObjectOfName(overlapObject))
			overlapping.Remove(overlapObject);
	}

	public bool AllowObjectOfName(SCR_InGameObject obj)
	{
		// An empty WashAreaName accepts any object; otherwise the object's name must contain it.
		return WashAreaName == string.Empty || obj.name.Contains(WashAreaName);
	}
}
