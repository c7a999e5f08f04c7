using UnityEngine;

/// <summary>
/// PRE-REQ: Collider2D is not necessary for this trigger, but is on anyway to be a valid place for dragging.
/// </summary>
public class TRIGGER_OnDirectEvent : Trigger, IExternalActivatable
{
    public void ExternalActivate()
    {
        SendEvent();
    }
}
