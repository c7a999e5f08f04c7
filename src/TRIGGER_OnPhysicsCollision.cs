/*
 * Fires on a collision with a matching object, or any object when unfiltered. Speeds are compared
 * squared: the default 23 needs a sqrMagnitude above 529.
 */
using UnityEngine;


[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnPhysicsCollision : Trigger, IOnCollide {

	public string FilterByName = string.Empty;

    [Tooltip("Default value is 23")]
	public float MinimumForce = 23f;
	
	public void OnCollide(CollisionData data) {
        if (FilterByName == data.GameObject.name || FilterByName == string.Empty) {
            if (MinimumForce <= 0 || MinimumForce * MinimumForce < data.Collision.relativeVelocity.sqrMagnitude) {
                SendEvent();
            }
        }
    }
}
