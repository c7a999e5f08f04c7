/*
 * Fires this trigger's event every time the interact object is released.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class TRIGGER_OnRelease : Trigger, IOnRelease {

	public void OnRelease() {
		SendEvent ();
	}
	
}
