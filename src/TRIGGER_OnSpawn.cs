/*
 * Fires this trigger's event once, in Start, when the object first becomes active.
 */
using UnityEngine;


public class TRIGGER_OnSpawn : Trigger {

	public void Start() {
		SendEvent();
	}
}
