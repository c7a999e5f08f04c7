/*
 * Makes a container fillable by dragging objects with matching names onto it. Awake builds the
 * needed components at runtime: a toggle list of graphics, a spawned "FillableObject" prefab for
 * the pour, a global event sender, and actions that reset the list and play a drink sound.
 * OnDragOver fills an empty container, and OnClick fires the drink event on a filled one.
 * Throughout, list index 0 means empty.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using GlobalsExtensions;

[RequireComponent(typeof(SCR_InGameObject))]
public class SCR_Fillable : MonoBehaviour, IOnClick, IOnDragOver
{
	[Tooltip("If this is left unassigned then a generic fill sound will be used")]
	public AudioClip PourAudio;
	[Tooltip("If this is left unassigned then a generic drink sound will be used")]
	public AudioClip DrinkAudio;

	[Header("This should be a child game object")]
	public GameObject EmptyGraphic;

	[Header("Things this object can be filled with (ie. water, milk, ect..)")]
	public FillableData[] FillTypes;

	ACTION_ToggleFromList toggleFromList;
	public bool EmptyOnClick = true;

	GameObject fillableObject;
	TRIGGER_OnDirectEvent sendGlobalEvent;
	ACTION_GlobalEvent globalEvent;

	TRIGGER_OnDirectEvent onDrinkEvent;

	public void Awake()
	{
		sendGlobalEvent = gameObject.AddComponent<TRIGGER_OnDirectEvent>();

		toggleFromList = gameObject.AddComponent<ACTION_ToggleFromList>();

		List<GameObject> list = new List<GameObject>();

		// The empty graphic must be at index 0, because fill type i is shown at index i+1. With
		// FillTypes of water and milk, milk is index 2.
		list.Add(EmptyGraphic);

		foreach (FillableData data in FillTypes) {
			list.Add(data.Graphic);
		}

		toggleFromList.Target = list.ToArray();

		// The spawned prefab needs an AudioSource and a TRIGGER_OnDirectEvent; this file uses both
		// later.
		fillableObject = PrefabData.InstantiatePrefab("FillableObject", transform);

		if (PourAudio != null) {
			fillableObject.GetComponent<AudioSource>().clip = PourAudio;
		}

		sendGlobalEvent = gameObject.AddComponent<TRIGGER_OnDirectEvent>();
		globalEvent = gameObject.AddComponent<ACTION_GlobalEvent>();
		onDrinkEvent = gameObject.AddComponent<TRIGGER_OnDirectEvent>();

		// This action points at the toggle list with index 0, the empty state.
		ACTION_SetToggleFromListIndex set = gameObject.AddComponent<ACTION_SetToggleFromListIndex>();
		set.Target = toggleFromList;
		set.Index = 0;

		ACTION_PlayAudio play = gameObject.AddComponent<ACTION_PlayAudio>();

		AudioClip drinkClip = DrinkAudio;

		if(drinkClip == null)
			drinkClip = Resources.Load("EL03 Drink Something") as AudioClip;

		play.Ordered = new AudioClip[] { drinkClip };
	}

	public void OnClick()
	{
		if (EmptyOnClick) {
			// Clicking an empty container does nothing.
			if(toggleFromList.GetIndex() != 0)
				onDrinkEvent.ExternalActivate();
		}
	}

	public void OnDragOver(SCR_InGameObject draggedObject)
	{
		// If this is filled already then stop..
		if(toggleFromList.GetIndex() != 0)
			return;

		for (int i = 0; i < FillTypes.Length; i++) {
			if (FillTypes[i].FillObjectName == draggedObject.name) {
				fillableObject.GetComponent<TRIGGER_OnDirectEvent>().ExternalActivate();

				// EventName is set before the trigger fires, so the event that goes out is the one
				// for this fill type.
				globalEvent.EventName = FillTypes[i].OnFillGlobalEvent;
				sendGlobalEvent.ExternalActivate();

				// break means the first FillTypes entry whose name matches exactly wins.
				toggleFromList.SetIndex(i + 1, true);
				break;
			}
		}
	}
}
