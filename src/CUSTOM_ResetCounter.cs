/*
 * When this action's event runs, sets the linked CUSTOM_CounterEvent's count back to zero, which
 * re-arms its threshold.
 */
using UnityEngine;

public class CUSTOM_ResetCounter : ActionEvent
{
    public CUSTOM_CounterEvent counter;

    public override void OnEvent() {
        this.counter.counter = 0;
    }

}
