/*
 * Sends its event when an object whose name exactly equals FilterByName is dragged over this one,
 * and only the first time when OnlyTriggerOnce is set.
 */
using UnityEngine;

/// <summary>
/// PRE-REQ: Collider2D
/// </summary>
[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnDragOverlap : Trigger, IOnDragOver
{
    public string FilterByName;
	public bool OnlyTriggerOnce;

	private bool beenTriggered;

    public void OnDragOver(SCR_InGameObject draggedObject)
    {
		if(draggedObject.name == FilterByName)
		{
			if( ! OnlyTriggerOnce || ! beenTriggered)
			{
				beenTriggered = true;
	        	SendEvent();
			}
        }
    }
}
