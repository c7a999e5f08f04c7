/*
 * Passes the action to one assigned direct-event listener and does nothing when none is assigned.
 */
using UnityEngine;

// Triggers an OnDirectEvent listener.
public class ACTION_DirectEvent : ActionEvent {
	[Header("Sends an event directly to another script.")]
	public TRIGGER_OnDirectEvent Event;

	public override void OnEvent ()
	{
		if( Event != null ){
			Event.ExternalActivate();
		}
	}
}
