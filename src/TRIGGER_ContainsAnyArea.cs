/*
 * Sends its event when the first object enters and again when the last tracked object leaves. So
 * it marks each change between empty and occupied.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using GlobalsExtensions;

public class TRIGGER_ContainsAnyArea : PhysicsArea, IActionTrigger, ITrigger
{
	List<SCR_InGameObject> Overlapping = new List<SCR_InGameObject>();
	
	protected override void OverlapStart(SCR_InGameObject overlapObject)
	{
		if (!Overlapping.Contains(overlapObject)) {
			Overlapping = Overlapping.Select(a => a != null);
			
			if (Overlapping.Count == 0)
				TriggerExtensions.SendEvent(this);
			
			// The object is added after the count check, so the event fires on the change from
			// empty to occupied.
			Overlapping.Add(overlapObject);
		}
	}
	protected override void OverlapEnd(SCR_InGameObject overlapObject)
	{
		Overlapping = Overlapping.Select(a => a != null);
		
		Overlapping.Remove(overlapObject);
		
		if (Overlapping.Count == 0)
			TriggerExtensions.SendEvent(this);
		
	}
}
