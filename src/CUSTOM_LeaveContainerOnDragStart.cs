/*
 * Component added to each object held by a size-limited container, which applies the container's
 * contents settings and undoes them when the object leaves. Init can move the object's sprites
 * onto the contents sorting layer, put the object on the contents physics layer and add a
 * collision-ignore category named after the container. Dragging the object, or its overlap with
 * the container's contents collider ending, restores the sorting, drops the physics override,
 * removes the object from the container and destroys this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUSTOM_LeaveContainerOnDragStart : MonoBehaviour, IOnDragStart, IOnPhysicsOverlapEnd
{
    private CUSTOM_MaxSizeContainer container;
    private CUSTOM_IgnoreCollisionsCategory icc;
    private Dictionary<Renderer, string> oldSortingLayers;

    public void Init(CUSTOM_MaxSizeContainer container)
    {
        this.container = container;

        if (container.ContentsSpriteLayer.Length > 0)
        {
            oldSortingLayers = new Dictionary<Renderer, string>();
            foreach (var r in GetComponentsInChildren<SpriteRenderer>(true))
            {
                oldSortingLayers.Add(r, r.sortingLayerName);
                // The 100 shift is undone on leaving, so the original sorting order comes back
                // exactly.
                r.sortingOrder -= 100;
                r.sortingLayerName = container.ContentsSpriteLayer;
            }
        }

        if (container.ContentsLayer.Length > 0)
        {
            GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
            GetComponent<SCR_InGameObject>().AddPhysicsData(this, null, null, LayerMask.NameToLayer(container.ContentsLayer), null);
        }

        if (!container.ContentsIntercollision)
        {
            icc = gameObject.AddComponent<CUSTOM_IgnoreCollisionsCategory>();
            icc.Category = container.name + " Contents";
            icc.enabled = false;
            icc.enabled = true;
        }
    }

    public void OnDragStart()
    {
        if (container.ContentsLayer.Length > 0)
        {
            GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
        }

        if (oldSortingLayers != null)
        {
            foreach (var r in oldSortingLayers.Keys)
            {
                r.sortingLayerName = oldSortingLayers[r];
                r.sortingOrder += 100;
            }
        }

        container.Remove(gameObject);

        if (icc)
        {
            Destroy(icc);
        }

        Destroy(this);
    }

    public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject)
    {
        if (overlapObject.gameObject == container.GetComponent<CUSTOM_MaxSizeContainer>().contentsCollider)
        {
            OnDragStart();
        }
    }
}
