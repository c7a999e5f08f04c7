/*
 * Sends this trigger's event whenever the drag-start callback fires.
 */
using UnityEngine;

/// <summary>
/// PRE-REQ: Collider2D
/// </summary>
[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnDragStart : Trigger, IOnDragStart
{
    public void OnDragStart()
    {
        SendEvent();
    }
}
