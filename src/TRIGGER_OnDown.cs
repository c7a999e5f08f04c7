/*
 * Sends this trigger's event whenever the object reports a press down.
 */
using UnityEngine;

/// <summary>
/// PRE-REQ: Collider2D
/// </summary>
[RequireComponent(typeof(SCR_InteractObject))]
public class TRIGGER_OnDown : Trigger, IOnDown
{
    public void OnDown()
    {
        SendEvent();
    }
}
