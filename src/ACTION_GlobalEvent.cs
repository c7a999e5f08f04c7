/*
 * Sends a named event to each TRIGGER_OnGlobalEvent in the scene whose EventName matches. The
 * event can come from this action or from static code through SendGlobalEvent.
 */
using UnityEngine;
using System;

// Global events send an OnGlobalEvent trigger if name matches.
public class ACTION_GlobalEvent : ActionEvent {
	[Header("Sends an event globally.")]
	public string EventName;


	public override void OnEvent ()
	{
		InternalSendGlobalEvent( EventName );
	}

	public static void SendGlobalEvent( string eventName )
	{
		InternalSendGlobalEvent( eventName );
	}

	protected static void InternalSendGlobalEvent( string eventName ){
		// Listeners are looked up again on every send, so only currently active ones are found and
		// recent changes take effect at once.
		var listeners = UnityEngine.Object.FindObjectsOfType<TRIGGER_OnGlobalEvent>();
		
		foreach( var listener in listeners ){
			if( eventName == listener.EventName ){
				listener.ExternalActivate();
			}
		}
	}
}
