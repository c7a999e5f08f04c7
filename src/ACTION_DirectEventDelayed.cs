using System.Collections;
using UnityEngine;

// an action, that will send an event, after a certain delayed time

public class ACTION_DirectEventDelayed : ActionEvent
{
    [Header("Sends an event directly to another script.")]
    public TRIGGER_OnDirectEvent Event;

    public float Delay = 1f;

    public override void OnEvent()
    {
        StartCoroutine(DelayedEvent());
    }

    public IEnumerator DelayedEvent()
    {
        yield return new WaitForSeconds(Delay);
        Event.ExternalActivate();
    }
}
