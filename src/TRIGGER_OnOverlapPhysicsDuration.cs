/*
 * Adds up fixed-step time while at least one matching object overlaps, and fires once as the
 * running total passes each listed duration. The overlap callbacks keep the list up to date,
 * FixedUpdate prunes it and advances the total, and only Reset clears the total.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnOverlapPhysicsDuration : Trigger, IOnPhysicsOverlapEnd, IOnPhysicsOverlapStart {

    [Header("Fires as the specified durations are reached, based on physics overlapping.")]
    public float[] Duration = new float[]{0.5f, 1.5f};

    public string FilterByName;

    private List<SCR_InGameObject> overlapping = new List<SCR_InGameObject>();
    private float total = 0f;

    public void OnPhysicsOverlapStart(SCR_InGameObject overlapObject) {
        // An empty filter accepts every object; otherwise the name must match exactly.
        if (FilterByName == overlapObject.name || FilterByName == string.Empty) {
            overlapping.Add(overlapObject);
        }
    }

    public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject) {
        if (FilterByName == overlapObject.name || FilterByName == string.Empty) {
            overlapping.RemoveAll(a => a == overlapObject);
        }
    }

    public void FixedUpdate() {
        // Objects destroyed or deactivated while overlapping never send an end callback, so they
        // are dropped here to stop the timer.
        overlapping.RemoveAll(a => a == null || a.gameObject.activeInHierarchy == false);
        var time = Time.fixedDeltaTime;
        foreach (var dur in Duration) {
            // The check runs before the total grows, so it fires in the one step where total has
            // just reached dur: with a 0.02 step and dur 0.5, total lies in [0.5, 0.52).
            if (total - dur >= 0 && total - dur < time) {
                SendEvent();
            }
        }
        if (overlapping.Count > 0) { 
            total += time;
        }
    }

    public void Reset() {
        total = 0;
    }
}
