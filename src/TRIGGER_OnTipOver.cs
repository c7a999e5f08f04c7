/*
 * Fires once when the body's up axis turns more than 90 degrees from UpVector while RequireActive
 * is active. It rearms once the body is upright again.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class TRIGGER_OnTipOver : Trigger {

	public Vector2 UpVector = new Vector2(0, 1);

    public GameObject RequireActive;

    private bool hasTriggered = false;

    public void FixedUpdate() {
        var dot = Vector2.Dot(this.UpVector, GetComponent<Rigidbody2D>().transform.up);
        if (!hasTriggered && RequireActive.activeSelf && dot < 0) {
            hasTriggered = true;
            SendEvent();
        } else if (dot >= 0) {
            hasTriggered = false;
        }
    }
}
