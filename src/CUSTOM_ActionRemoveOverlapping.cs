/*
 * Keeps a list of GameObjects that start overlapping this area and, on event, fades them out.
 * Overlap callbacks from the PhysicsArea base add and remove entries. OnEvent then triggers
 * ACTION_FadeOut on each tracked object that has one.
 */
using System.Collections.Generic;
using GlobalsExtensions;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SCR_InGameObject))]
public class CUSTOM_ActionRemoveOverlapping : PhysicsArea, IAction, IActionTrigger
{
    public List<GameObject> overlapObjs = new List<GameObject>();

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        // Removes only the first matching entry, so an object added twice stays listed once.
        overlapObjs.Remove(overlapObject.gameObject);
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        overlapObjs.Add(overlapObject.gameObject);
    }

    public void OnEvent()
    {
        // Drops entries whose GameObject was destroyed since it was added, which compare equal to
        // null.
        overlapObjs.RemoveAll(s => s == null);
        
        foreach (var obj in overlapObjs)
        {
           
            obj.GetComponent<ACTION_FadeOut>().IfNotNull(a => a.OnEvent());
        }

        // Objects still overlapping are not re-added until a new OverlapStart reports them.
        overlapObjs.Clear();
    }
}
