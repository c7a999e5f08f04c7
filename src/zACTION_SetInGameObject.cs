/*
 * Copies its IsMouseInteract flag onto the required SCR_InGameObject on the same object whenever
 * an event arrives.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class zACTION_SetInGameObject : ActionEvent
{
    public bool IsMouseInteract;
    public override void OnEvent()
    {
        GetComponent<SCR_InGameObject>().IsMouseInteract = IsMouseInteract;
    }
}
