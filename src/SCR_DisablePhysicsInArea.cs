/*
 * Hides or shows the objects fully inside this area by deactivating or reactivating them,
 * alternating on each event. One fixed update after start, it can hide its contents at once, first
 * keeping only overlaps whose name contains a filter. Hiding records the fully contained objects
 * in HiddenObjects. Showing calls OverlapIgnore on current overlaps and reactivates that recorded
 * list.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class SCR_DisablePhysicsInArea : SCR_ContainsArea, IAction, IActionTrigger 
{
    public List<SCR_InGameObject> HiddenObjects = new List<SCR_InGameObject>();

    public bool StartDisabled = true;
    public string StartDisabledNameFilter = string.Empty;

    bool isHiding = false;

    public IEnumerator Start()
    {
        // Wait for a fixed update since overlap triggers are only fired after a fixed update
        yield return new WaitForFixedUpdate();
        if (StartDisabled)
        {
            // An empty filter keeps every overlap; otherwise only objects whose name contains the
            // filter remain.
            if (StartDisabledNameFilter != string.Empty)
            {
                List<SCR_InGameObject> filtered = new List<SCR_InGameObject>();
                foreach (var item in AnyOverlapping)
                {
                    if (item.name.Contains(StartDisabledNameFilter))
                    {
                        filtered.Add(item);
                    }
                }
                AnyOverlapping = filtered;
            }
            Invoke(true);
        }
    }

    public void Invoke(bool hideObjects)
    {
        isHiding = hideObjects;

        CleanAnyOverlapping();

        if (hideObjects)
        {
            // Each read of FullyOverlapping builds a new list, and the copy becomes the record of
            // hidden objects.
            var array = new SCR_InGameObject[FullyOverlapping.Count];
            FullyOverlapping.CopyTo(array);
            HiddenObjects = array.ToList();
        }

        // Showing leaves HiddenObjects from the last hide untouched, so exactly those objects come
        // back.
        if (!hideObjects)
        {
            foreach (var item in AnyOverlapping)
            {
                item.OverlapIgnore();
            }
        }

        for (int i = HiddenObjects.Count - 1; i >= 0; i--)
        {
            SCR_InGameObject obj = HiddenObjects[i];
            // Skips entries whose object has been destroyed.
            if (obj != null && obj.gameObject != null)
            {
                obj.gameObject.SetActive(!hideObjects);
            }
        }
    }

    public void OnEvent()
    {
        // The first event after a start-time hide shows the objects again.
        Invoke(!isHiding);
    }
}
