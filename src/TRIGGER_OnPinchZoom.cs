/*
 * Fires this trigger's event on every pinch-zoom reported by the interact object.
 */
using UnityEngine;


[RequireComponent(typeof (SCR_InteractObject))]
public class TRIGGER_OnPinchZoom : Trigger, IOnPinchZoom {

	public void OnPinchZoom(PinchZoomData data) {
		SendEvent ();
	}
}
