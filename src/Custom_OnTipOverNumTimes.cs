/*
 * Sends its event when the body tips past tipThreshold while at or below MaxHeight, at most
 * MaxTimes times. It re-arms only after the body returns upright.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Custom_OnTipOverNumTimes : Trigger
{

    public float tipThreshold;
    public Vector2 UpVector = new Vector2(0, 1);
    public int MaxTimes = 3;
    public float MaxHeight = -12f;
    private bool hasTriggered = false;
    private int numTimes = 0;

    public void Update()
    {
        // For unit vectors the dot product is the cosine of the tilt: 1 when upright and 0 when
        // sideways, so a threshold of 0.5 means tipped beyond 60 degrees.
        float tilt = Vector2.Dot(this.UpVector, this.GetComponent<Rigidbody2D>().transform.up);

        if (!this.hasTriggered && tilt < this.tipThreshold && this.numTimes < MaxTimes)
        {
            // If the body tips while above MaxHeight, hasTriggered stays false, so the event can
            // still fire once it drops while tipped.
            if (gameObject.transform.position.y <= MaxHeight)
            {
                this.hasTriggered = true;
                this.numTimes++;
                this.SendEvent();
            } 
        }
        if (tilt >= this.tipThreshold)
        {
            this.hasTriggered = false;
        }
    }
}
