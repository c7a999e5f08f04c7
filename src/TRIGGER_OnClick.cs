/*
 * Sends this trigger's event whenever the object is clicked.
 */
using UnityEngine;

/// <summary>
/// PRE-REQ: Collider2D
/// </summary>
[RequireComponent(typeof(SCR_InteractObject))]
public class TRIGGER_OnClick : Trigger, IOnClick
{
    public void OnClick()
    {
        SendEvent();
    }
}
