/*
 * Fires on pans that match Direction, with None matching any, while TriggerTimes is below
 * TriggerLimit; a limit of 0 removes the cap.
 */
using UnityEngine;


[RequireComponent(typeof (SCR_InteractObject))]
public class TRIGGER_OnPan : Trigger, IOnPan {
	public PanDirection Direction = PanDirection.None;
	public int TriggerLimit = 1;

	public void OnPan(DragData input) {
		if (input.Direction == Direction || Direction == PanDirection.None) {
			if (TriggerLimit == 0 || input.TriggerTimes < TriggerLimit) {
				SendEvent ();
			}
		}
	}
}
