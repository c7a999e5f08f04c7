/*
 * Action that, once physics has settled, collects the breakable objects overlapping this area and
 * on each event sets all of them active or inactive. Start waits two fixed updates before reading
 * AnyOverlapping, then stores the breakable components it finds. OnEvent works only from that
 * stored list, so objects that enter the area later are never affected. Objects switched from
 * hidden to shown fade their sprites in from zero alpha.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using GlobalsExtensions;

[RequireComponent(typeof(ITrigger))]
public class ACTION_SetBreakableObjectsActive : SCR_ContainsArea, IAction, IActionTrigger
{
    public bool Active = true;
    private List<SCR_Breakable> objects;

    public new IEnumerator Start()
    {
        yield return new WaitForFixedUpdate(); // Wait for the virtual force physics object to be added.
        yield return new WaitForFixedUpdate(); // Wait for the virtual force physics object to be added.
        objects = new List<SCR_Breakable>();
        foreach (SCR_InGameObject o in AnyOverlapping)
        {
            SCR_Breakable b = o.GetComponent<SCR_Breakable>();
            if (b != null)
            {
                objects.Add(b);
            }
        }
    }

    public void OnEvent()
    {
        foreach (SCR_Breakable obj in objects)
        {
            bool wasInactive = !obj.gameObject.activeSelf;
            obj.gameObject.SetActive(Active);
            obj.GetComponent<ACTION_ToggleFromList>().IfNotNull(a => a.SetIndex(0, false));

            // Only objects that were hidden before this event get the fade-in, so objects already
            // visible do not blink to transparent.
            if (Active && wasInactive)
            {
                var renderers = obj.GetComponentsInChildren<SpriteRenderer>();
                foreach (var r in renderers)
                {
                    var fade = r.GetOrAddComponent<SCR_FadeSpriteRenderer>();
                    r.SetAlpha(0);
                    fade.TargetAlpha = 1;
                }
            }
        }
    }

}
