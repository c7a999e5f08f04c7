/*
 * Fires each time an object stops overlapping, if its name equals FilterByName or the filter is
 * empty.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnOverlapPhysicsEnd : Trigger, IOnPhysicsOverlapEnd {

	public string FilterByName;

    public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject) {
        if (FilterByName == overlapObject.name || FilterByName == string.Empty) {
            SendEvent();
        }
    }
}
