/*
 * Advances the linked CUSTOM_CounterEvent by one each time this action's event runs.
 */
using UnityEngine;

public class CUSTOM_IncrementCounter : ActionEvent
{
    public CUSTOM_CounterEvent counter;

    public override void OnEvent() {
        this.counter.ExternalActivate();
    }
}
