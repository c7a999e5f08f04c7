/*
 * When activated from outside, it optionally broadcasts a named state change and then fires this
 * trigger's own event.
 */
using UnityEngine;

public class TRIGGER_OnGlobalEvent : Trigger, IExternalActivatable {

    [Header("Receives an event globally.")] 
    public string EventName;

    public void ExternalActivate() {
        if (stateChangeName.Length > 0) {
            BrareNexController.stateChangeEvent(stateChangeName); 
        }
        SendEvent();
    }
}
