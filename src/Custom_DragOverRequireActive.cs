/*
 * Sends the event when an object named FilterByName is dragged over this one, but only if
 * objectRequireActive's own active flag equals requireActiveOrNot. With OnlyTriggerOnce set, only
 * the first such send happens.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class Custom_DragOverRequireActive : Trigger, IOnDragOver {
	
	public string FilterByName;
	public bool OnlyTriggerOnce = false;
	
	public GameObject objectRequireActive;
	public bool requireActiveOrNot;
	private bool beenTriggered = false;
	
	//Check against activation of object before invoking event.
	public void OnDragOver(SCR_InGameObject draggedObject) {
		if(draggedObject.name == FilterByName) {
			if(OnlyTriggerOnce == false || beenTriggered == false) {
				if(objectRequireActive.activeSelf == requireActiveOrNot) {
					// Set only when the event is sent, so a failed active check doesn't use up the
					// single trigger.
					beenTriggered = true;
					SendEvent();
				}
			}
		}
	}
	
}
