/*
 * Fires this trigger's event each time the required interact object reports a long press.
 */
using UnityEngine;


[RequireComponent(typeof (SCR_InteractObject))]
public class TRIGGER_OnLongPress : Trigger, IOnLongPress {

	public void OnLongPress() {
		SendEvent();
	}

}
