/*
 * Action event that moves every renderer on a target object, and optionally on its children, onto
 * a named sorting layer with one fixed sorting order. Awake makes this component's own object the
 * target when none is assigned. Each event applies the same layer and order again.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalsExtensions;

public class ACTION_SetSortingLayer : ActionEvent
{
    public GameObject Target;
    public int SortingIndex;
    public string SortingLayer = "ForegroundInterior";
    public bool IncludeChildren = true;

    public new void Awake()
    {
        if (Target == null)
            Target = gameObject;
    }

    public override void OnEvent()
    {
        SetRendererSorting(SortingLayer, SortingIndex);
    }

    private void SetRendererSorting(string layerName, int sortingIndex)
    {
        List<Renderer> renderers = new List<Renderer>();

        if (IncludeChildren)
            renderers = Target.GetComponentsInChildrenByInterface<Renderer>();
        else
            renderers = Target.GetComponentsByInterface<Renderer>();

        foreach (var r in renderers)
        {
            r.sortingLayerName = layerName;
            r.sortingOrder = sortingIndex;
        }
    }
}
