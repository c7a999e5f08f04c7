/*
 * Fires when the object is neither being dragged nor overlapping a matching object, and more than
 * half a second has passed since the last drag end or overlap end. The callbacks set the flags and
 * timestamp that FixedUpdate checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class TRIGGER_RequireOverlap : Trigger, IOnDragEnd, IOnDragStart, IOnPhysicsOverlapEnd, IOnPhysicsOverlapStart {

	private const float OverlapEndTriggerDelay = 0.5f;

	public string FilterByName;

	private float overlapEndTime = 0;
	
	private bool isBeingDragged = false;
	private bool isOverlapping = false;
	
	public void OnDragStart() {
		isBeingDragged = true;
	}
	
	public void OnDragEnd(List<GameObject> overlap) {
		isBeingDragged = false;
		overlapEndTime = Time.fixedTime;
	}
	
	public void OnPhysicsOverlapStart(SCR_InGameObject overlapObject) {
		// Matching uses a substring test here, unlike the exact name checks in the other overlap
		// triggers.
		if (overlapObject.gameObject.name.Contains(FilterByName) || FilterByName == string.Empty) {
			isOverlapping = true;
		}
	}
	
	public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject) {
		if (overlapObject.gameObject.name.Contains(FilterByName) || FilterByName == string.Empty) {
			isOverlapping = false;
			overlapEndTime = Time.fixedTime;
		}
	}
	
	public void FixedUpdate() {
		// The timestamp starts at 0, so an untouched object fires about half a second after play
		// begins.
		if (!isBeingDragged && !isOverlapping && (Time.fixedTime - overlapEndTime > OverlapEndTriggerDelay)) {
			SendEvent();
			// Reusing the overlap flag latches the trigger after one firing; only a later matching
			// overlap end clears it.
			isOverlapping = true;
		}
	}
}
