/*
 * Fires each time an object starts overlapping, if its name equals FilterByName or the filter is
 * empty.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnOverlapPhysicsStart : Trigger, IOnPhysicsOverlapStart {

	public string FilterByName;

	public virtual void OnPhysicsOverlapStart(SCR_InGameObject overlapObject) {
        if (FilterByName == overlapObject.name || FilterByName == string.Empty) {
            SendEvent();
        }
    }
}
