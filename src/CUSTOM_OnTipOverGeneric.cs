/*
 * Fires once when the body's up axis tilts far enough from UpVector that their dot product falls
 * below tipThreshold. It re-arms after the dot product rises back.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CUSTOM_OnTipOverGeneric : Trigger
{
    public float tipThreshold;
    public Vector2 UpVector = new Vector2(0f, 1f);

    bool hasTriggered;

    public void Update()
    {
        float upDot = Vector2.Dot(UpVector, GetComponent<Rigidbody2D>().transform.up);

        if (!hasTriggered && upDot < tipThreshold)
        {
            hasTriggered = true;

            SendEvent();
        }
        else if (upDot >= tipThreshold)
        {
            hasTriggered = false;
        }
    }
}
