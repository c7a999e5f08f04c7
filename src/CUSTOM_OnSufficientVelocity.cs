/*
 * Sends the trigger's event when the rigidbody's speed is above or below Value, as WhenVelocityIs
 * chooses. By default it fires once each time the condition becomes true. TriggerContinuously
 * makes it fire every frame the condition holds.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CUSTOM_OnSufficientVelocity : Trigger
{
    public enum Comparison
    {
        GreaterThan,
        LessThan
    }

    public Comparison WhenVelocityIs;
    public float Value;
    public bool TriggerContinuously;

    bool isTriggering;
    float sqrVal;

    public void Start()
    {
        // Squared speeds are compared to avoid a square root. Value is read only here, so changing
        // it after Start has no effect.
        sqrVal = Value * Value;
    }

    void Update()
    {
        var doTrigger = (WhenVelocityIs == Comparison.GreaterThan) ? GetComponent<Rigidbody2D>().velocity.sqrMagnitude > sqrVal : GetComponent<Rigidbody2D>().velocity.sqrMagnitude < sqrVal;

        if (doTrigger)
        {
            if (TriggerContinuously || !isTriggering)
            {
                isTriggering = true;
                SendEvent();
            }
        }
        else
        {
            // Resetting here re-arms the one-shot mode once the condition stops holding.
            isTriggering = false;
        }
    }
}
