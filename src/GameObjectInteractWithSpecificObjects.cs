/*
 * Lets a pan-dragged object snap onto one of a set of targets. Target colliders stay disabled
 * except during a drag. On release, each target's bounds are tested against this object's
 * collider, then that target's collider is disabled again. The last overlapping target is recorded
 * as snapped, but the object is not moved onto it. This object needs a PanGesture and a Collider,
 * and every target needs a Collider.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;

public class GameObjectInteractWithSpecificObjects : ResetObject {

	public GameObject[] objectsToInteractWith;
	public bool objectIsSnapped;
	public GameObject objectSnappedTo;
	protected Vector3 originalPosition;

	protected virtual void Start () {
		// Home is the position at Start, not the position before each drag.
		originalPosition = transform.position;
		for (int i = 0; i < objectsToInteractWith.Length; i++) {
			objectsToInteractWith[i].GetComponent<Collider>().enabled = false;
		}
	}

	protected virtual void OnEnable()
	{
		GetComponent<PanGesture>().PanStarted += startHandler;
		GetComponent<PanGesture>().PanCompleted += releasedHandler;
	}

	protected virtual void OnDisable()
	{
		GetComponent<PanGesture>().PanStarted -= startHandler;
		GetComponent<PanGesture>().PanCompleted -= releasedHandler;
	}

	protected virtual void startHandler(object sender, EventArgs e)
	{
		BeginMove();
	}

	protected virtual void releasedHandler(object sender, EventArgs e)
	{
		ObjectReleased();
	}

	public virtual void BeginMove()
	{
		for (int i = 0; i < objectsToInteractWith.Length; i++) {
			objectsToInteractWith[i].GetComponent<Collider>().enabled = true;
		}
	}

	protected virtual void ObjectReleased()
	{
		// Later matches overwrite earlier ones, so if targets 0 and 2 both overlap, target 2 is
		// chosen.
		int targetIndex = -1;
		for (int i = 0; i < objectsToInteractWith.Length; i++) {
			bool intersecting = GetComponent<Collider>().bounds.Intersects(objectsToInteractWith[i].GetComponent<Collider>().bounds);
			objectsToInteractWith[i].GetComponent<Collider>().enabled = false;
			if (intersecting) {
				targetIndex = i;
			}
		}
		if (targetIndex < 0) {
			ReturnToHome();
		} else {
			objectSnappedTo = objectsToInteractWith[targetIndex];
			objectIsSnapped = true;
		}
	}

	public virtual void ReturnToHome()
	{
		// Only a snapped object goes home: one snapped earlier and then dropped away returns,
		// while one never snapped stays where it was dropped.
		if (objectSnappedTo != null)
		{
			transform.position = originalPosition;
			objectSnappedTo = null;
			objectIsSnapped = false;
		}
	}


}
