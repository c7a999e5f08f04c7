/*
 * Turns mouse interaction off for objects fully inside this area, and on again. Start can narrow
 * the overlaps by name and then hide them, and each later event toggles between hiding and
 * showing. Hiding snapshots FullyOverlapping into HiddenObjects, and showing re-enables that same
 * stored list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CUSTOM_DisableColliderInArea : SCR_ContainsArea, IAction, IActionTrigger
{
    public List<SCR_InGameObject> HiddenObjects = new List<SCR_InGameObject>();

    public bool StartDisabled = true;
    public string StartDisabledNameFilter = string.Empty;

    private bool isHiding = false;

    public IEnumerator Start()
    {
        // Waits for one physics step before the overlap lists are read.
        yield return new WaitForFixedUpdate();

        if (StartDisabled)
        {
            if (StartDisabledNameFilter != string.Empty)
            {
                var filtered = new List<SCR_InGameObject>();

                foreach (var item in AnyOverlapping)
                {
                    if (item.name.Contains(StartDisabledNameFilter)) filtered.Add(item);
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
            var temp = new SCR_InGameObject[FullyOverlapping.Count];
            FullyOverlapping.CopyTo(temp);
            HiddenObjects = temp.ToList();
        }

        if (!hideObjects)
        {
            // When showing, OverlapIgnore is called on every overlapping object before interaction
            // on the hidden list is restored.
            foreach (var obj in AnyOverlapping) { obj.OverlapIgnore(); }
        }

        for (int i = HiddenObjects.Count - 1; i >= 0; i--)
        {
            var obj = HiddenObjects[i];
            if (obj != null && obj.gameObject != null) obj.gameObject.GetComponent<SCR_InGameObject>().IsMouseInteract = !hideObjects;
        }
    }

    public void OnEvent()
    {
        Invoke(!isHiding);
    }
}
