/*
 * Container that takes in overlapping objects smaller than a maximum width and height, and tags
 * each one with a leave-on-drag component. Start makes the limits default to this collider's size
 * and adds the initial contents. When a contents layer is named, Start also builds a trigger child
 * covering the collider on that layer. Objects leave through Remove, which the tagged component
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SCR_InGameObject))]
[RequireComponent(typeof(Collider2D))]
public class CUSTOM_MaxSizeContainer : MonoBehaviour, IOnPhysicsOverlapStart
{
    public string ContentsLayer;
    public bool ContentsIntercollision;
    public float MaxWidth;
    public float MaxHeight;
    public string FilterByName;
    public string ContentsSpriteLayer;
    [HideInInspector]
    public GameObject contentsCollider;
    public GameObject[] InitialContents;
    internal List<GameObject> contents;

    public void Start()
    {
        // A zero limit means the collider's world size is used. For example, a 2 by 1 box accepts
        // objects narrower than 2 and shorter than 1.
        MaxWidth = MaxWidth == 0 ? GetComponent<Collider2D>().bounds.size.x : MaxWidth;
        MaxHeight = MaxHeight == 0 ? GetComponent<Collider2D>().bounds.size.y : MaxHeight; 

        contents = new List<GameObject>();
        foreach (var ic in InitialContents)
        {
            Add(ic);
        }

        if (ContentsLayer.Length > 0)
        {
            contentsCollider = new GameObject(name + "ContentsCollider");
            contentsCollider.transform.parent = transform;
            contentsCollider.transform.position = GetComponent<Collider2D>().bounds.center;
            // The box keeps its default unit size and is stretched by localScale to the collider's
            // world size. Contents leave the container when their overlap with this child ends.
            contentsCollider.AddComponent<BoxCollider2D>();
            contentsCollider.GetComponent<Collider2D>().isTrigger = true;
            contentsCollider.transform.localScale = GetComponent<Collider2D>().bounds.size;
            contentsCollider.layer = LayerMask.NameToLayer(ContentsLayer);
        }
    }

    public void OnPhysicsOverlapStart(SCR_InGameObject overlapObject)
    {
        // Both size checks are strict, so an object exactly at a limit is rejected, and objects
        // already held are not added twice.
        if (FilterByName == string.Empty || overlapObject.name.Contains(FilterByName))
        {
            if (overlapObject.GetComponent<Collider2D>().bounds.size.y < MaxHeight)
            {
                if (overlapObject.GetComponent<Collider2D>().bounds.size.x < MaxWidth)
                {
                    if (!contents.Contains(overlapObject.gameObject))
                        Add(overlapObject.gameObject);
                }
            }
        }
    }

    public void Add(GameObject g)
    {
        contents.Add(g);
        var lfd = g.AddComponent<CUSTOM_LeaveContainerOnDragStart>();
        lfd.Init(this);
    }

    public void Remove(GameObject g)
    {
        contents.Remove(g);
    }

}
