/*
 * When a drag ends, sends the event only if an exclusion name is set and no overlapped object's
 * name contains it.
 */
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(SCR_InGameObject))]
public class Custom_TriggerOnDragEndExclude : Trigger, IOnDragEnd
{
    public string FilterExcludeByName;

    public void OnDragEnd(List<GameObject> overlap)
    {
        if (FilterExcludeByName != string.Empty && overlap.Find(s => s.name.Contains(FilterExcludeByName)) == null)
        {
            this.SendEvent();
        }
    }
}
