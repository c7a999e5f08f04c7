/*
 * Keeps a duplicate-free list of in-game objects overlapping this area. As snapshot data, it
 * reports only those whose collider bounds lie entirely inside this area's bounds, which are grown
 * by an outset.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GlobalsExtensions;
public class SCR_ContainsArea : PhysicsArea, ISnapshotData
{
    protected List<SCR_InGameObject> AnyOverlapping = new List<SCR_InGameObject>();
    
    [HideInInspector]
    public float FullyOverlappingCheckOutset = 0f;
    public List<SCR_InGameObject> FullyOverlapping
    {
        get
        {
            var fullyOverlapping = new List<SCR_InGameObject>();
            foreach (var overlap in AnyOverlapping)
            {
                var bounds = GetComponent<Collider2D>().bounds.Expand();
                // The outset grows each side by FullyOverlappingCheckOutset; for example, an
                // outset of 0.5 on a 2 by 1 box gives 3 by 2.
                var outset = new Vector3(FullyOverlappingCheckOutset * 2, FullyOverlappingCheckOutset * 2, 0);
                bounds = new Bounds(bounds.center, bounds.size + outset);
                // An object counts only when both its min and max corners are inside.
                if (bounds.Contains(overlap.GetComponent<Collider2D>().bounds.min))
                {
                    if(bounds.Contains(overlap.GetComponent<Collider2D>().bounds.max))
                    {
                        fullyOverlapping.Add(overlap);
                    }
                }
            }

            return fullyOverlapping;
        }
    }

    protected void CleanAnyOverlapping()
    {
        AnyOverlapping = AnyOverlapping.Select(a => a != null);
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        // Guards against repeated start callbacks, so each object appears once.
        if (!AnyOverlapping.Contains(overlapObject))
        {
            AnyOverlapping.Add(overlapObject);
        }
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        AnyOverlapping.Remove(overlapObject);
    }

    public virtual List<GameObject> GetSnapshotData()
    {
        var values = new List<GameObject>();
        // Reports fully contained objects only, not every overlap.
        FullyOverlapping.ForEach(a => values.Add(a.gameObject));
        return values;
    }
}
