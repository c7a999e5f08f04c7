/*
 * Fires its event when the object named FilterByName is dragged over this one while rigid moves
 * faster than 1 on either axis. With OnlyTriggerOnce set, it fires at most once.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class CUSTOM_DragOverlapOneSided : Trigger, IOnDragOver
{
    public string FilterByName;
    public bool OnlyTriggerOnce;
    public Rigidbody2D rigid;
    bool beenTriggered;


    public void OnDragOver(SCR_InGameObject draggedObject)
    {
        if (draggedObject.name == FilterByName)
        {
            if (!OnlyTriggerOnce || (OnlyTriggerOnce && !beenTriggered))
            {
                if (Mathf.Abs(rigid.velocity.x) > 1 || Mathf.Abs(rigid.velocity.y) > 1)
                {
                    beenTriggered = true;
                    SendEvent();
                }
            }
        }
    }
    
}
