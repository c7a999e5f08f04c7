/*
 * Counts external activations and sends its event once the count reaches EventThreshold.
 */
using UnityEngine;

public class CUSTOM_CounterEvent : Trigger, IExternalActivatable
{
    public int counter;
    public int EventThreshold;

    public void ExternalActivate() {
        this.counter += 1;
        // The test is equality, not >=: with a threshold of 3, only the third activation fires,
        // and later ones stay silent until counter is reset to 0.
        if(this.counter == this.EventThreshold) {
            this.SendEvent();
        }
    }
}
