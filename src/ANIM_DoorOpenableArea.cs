/*
 * Door animation that, on opening and closing, drives a physics-disable area, flips a set of
 * collider objects, moves the door's renderers to another sorting layer and fires direct-event
 * triggers. Awake builds a matching disable area from the door's own box collider when none is
 * assigned. Opening changes the area, colliders and sorting as it starts. Closing changes them
 * back only when it finishes, so they stay in the open state for the whole swing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GlobalsExtensions;

[RequireComponent(typeof(BoxCollider2D))]
public class ANIM_DoorOpenableArea : ANIM_OpenDoor 
{
    public string OpenSortingLayer = "Foreground Exterior";
    public SCR_DisablePhysicsInArea DisableArea;
    public string StartDisabledNameFilter;
    public GameObject Colliders;
    public TRIGGER_OnDirectEvent[] OnOpenStart;
    public TRIGGER_OnDirectEvent[] OnOpenFinish;
    public TRIGGER_OnDirectEvent[] OnCloseStart;
    public TRIGGER_OnDirectEvent[] OnCloseFinish;

    public int OpenSortingIndex;
    public Renderer[] Renderers;
    private string initalSortingLayer;
    private int initalSortingIndex;

    protected override void Awake()
    {
        base.Awake();
        // An empty Renderers array means every renderer under this object is used.
        if (Renderers.Length == 0)
            Renderers = GetComponentsInChildren<Renderer>();

        if (DisableArea == null)
        {
            // The generated area is a sibling placed at the door's position, with the door box's
            // offset and size, and it gets the configured name filter.
            GameObject g = new GameObject();
            g.transform.parent = transform.parent;
            g.name = name + " Disable Physics Area (Generated)";
            g.transform.position = transform.position;
            var c = g.AddComponent<BoxCollider2D>();
            c.offset = GetComponent<BoxCollider2D>().offset;
            c.size = GetComponent<BoxCollider2D>().size;
            var d = g.AddComponent<SCR_DisablePhysicsInArea>();
            DisableArea = d;
            DisableArea.StartDisabledNameFilter = StartDisabledNameFilter;
        }
    }

    public override void Start()
    {
        base.Start();
        // Sorting is read from this object's renderer, or else from the first child sprite
        // renderer. These are the values that finishing a close restores.
        Renderer r = GetComponent<Renderer>();
        if (r == null)
            r = GetComponentsInChildren<SpriteRenderer>().FirstOrDefault(_ => true);

        if (r != null)
        {
            initalSortingLayer = r.sortingLayerName;
            initalSortingIndex = r.sortingOrder;
        }

        // The collider objects as authored therefore stand for the open state. They are flipped
        // after two fixed updates, then flipped again at each open start and each close finish.
        StartCoroutine(DelayedStart());
    }

    public IEnumerator DelayedStart()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        ToggleColliders();
    }

    protected override void OnAnimationStart()
    {
        base.OnAnimationStart();
        
        if (State.GetDirection())
        {
            // The area is called with false when an open starts and with true when a close
            // finishes.
            DisableArea.Invoke(false);
            ToggleColliders();
            SetRendererSorting(OpenSortingLayer, OpenSortingIndex);
            OnOpenStart.ForEach(a => a.ExternalActivate());
        }
        else
        {
            OnCloseStart.ForEach(a => a.ExternalActivate());
        }
    }

    protected override void OnAnimationFinish()
    {
        base.OnAnimationFinish();

        if (State.GetDirection())
        {
            OnOpenFinish.ForEach(a => a.ExternalActivate());
        }
        else
        {
            ToggleColliders();
            DisableArea.Invoke(true);
            SetRendererSorting(initalSortingLayer, initalSortingIndex);
            OnCloseFinish.ForEach(a => a.ExternalActivate());
        }
    }

    private void ToggleColliders()
    {
        if (Colliders == null)
            return;
        // A game object with several 2D colliders is flipped only once, because the set stops a
        // second flip from undoing the first. Inactive children are included, so objects hidden by
        // an earlier flip are found again.
        var toggled = new HashSet<GameObject>();
        foreach (var c in Colliders.GetComponentsInChildren<Collider2D>(true))
        {
            if (toggled.Add(c.gameObject))
                c.gameObject.SetActive(!c.gameObject.activeSelf);
        }
    }

    private void SetRendererSorting(string layerName, int sortingIndex)
    {
        // Non-null renderers get consecutive orders from the given base. For example, base 5 with
        // three renderers gives 5, 6 and 7. Null entries are skipped without using up a number.
        int i = 0;
        foreach (var r in Renderers)
        {
            if (r == null) continue;
            r.sortingLayerName = layerName;
            r.sortingOrder = sortingIndex + i;
            i++;
        }
    }
}
