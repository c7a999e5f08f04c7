/*
 * Keeps a list of the in-game objects that currently overlap this trigger area. When its event
 * fires, it sends the method named in MethodName to each of them as a message, and
 * SendMessageOptions.DontRequireReceiver lets objects without that method be skipped without
 * error.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SCR_InGameObject))]
[RequireComponent(typeof(BoxCollider2D))]
public class CUSTOM_MessageArea : PhysicsArea, IAction, IActionTrigger
{
    public string MethodName;
    [HideInInspector]
    public List<SCR_InGameObject> Overlapping;
    
    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        Overlapping.Add(overlapObject);
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        Overlapping.Remove(overlapObject);
    }

    public void OnEvent()
    {
        Overlapping.ForEach(a => 
        {
            a.gameObject.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
        });
    }
}
