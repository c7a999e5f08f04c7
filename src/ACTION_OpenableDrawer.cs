/*
 * Toggles a drawer between closed and open by swapping its graphics. It also switches three
 * generated helper objects that sit under the same parent. A physics-disabling area holds the
 * objects inside while the drawer is closed. A thin one-direction floor under the open graphic and
 * a buoyancy area over it are active only while the drawer is open. Awake builds the helpers from
 * the trigger collider and the open graphic's sprite bounds, and Start records the trigger's
 * closed shape. Each event resizes the trigger and the disable area to fit the open graphic, or
 * restores that closed shape.
 */
using System.Collections.Generic;

using UnityEngine;
using GlobalsExtensions;

// an openable drawer that enables gravity on objects when opened.
[RequireComponent(typeof(SCR_InteractObject))]
[RequireComponent(typeof(BoxCollider2D))]
public class ACTION_OpenableDrawer : ActionEvent
{
    protected SCR_DisablePhysicsInArea DisableArea;
    protected SCR_CabinetBuoyancyArea BuoyancyArea;

    public GameObject ClosedGraphic;
    public GameObject OpenGraphic;
    private GameObject Colliders;

    protected bool IsOpen = false;

    [Tooltip("Only objects that contain this name can be placed in this drawer (can be left blank)")]
    public string NameContainsFilter = string.Empty;

    [Tooltip("Only objects that contain this name will be placed in this drawer on startup (can be left blank)")]
    public string StartNameContainsFilter = string.Empty;
    const float BuoyancyAreaHeightPercent = 0.58f; 

    [Tooltip("Hint: objects must be intersecting the trigger on this object AND be within the yellow line to be placed in this drawer.")]
    [Header("Objects must be fully contained to be put inside (yellow line)")]
    public float OverlapOutset = 1;

    public void Awake()
    {
        // Made a trigger so the drawer overlaps objects instead of pushing them.
        this.GetComponent<BoxCollider2D>().isTrigger = true;

        ClosedGraphic.SetActive(true);
        OpenGraphic.SetActive(false);

        // The helpers copy the collider's offset and size here in Awake, before Start records
        // them, so all of them begin with the same closed shape.
        CreateDisableArea();
        CreateColliders();
        CreateBuoyancyArea();
    }
         
    public void Start()
    {
       // This is the closed shape that UpdateColliders restores each time the drawer shuts.
       colliderInitalCenter = GetComponent<BoxCollider2D>().offset;
       colliderInitalSize = GetComponent<BoxCollider2D>().size;
    }

    private void CreateDisableArea()
    {
        var area = new GameObject();
        // The helpers are siblings rather than children, so they are not affected when this
        // object's graphics or collider change.
        area.transform.parent = transform.parent;
        area.name = this.name + " Disable Physics Area (Generated)";
        area.transform.position = this.transform.position;

        var boxcollider = area.AddComponent<BoxCollider2D>();
        boxcollider.offset = GetComponent<BoxCollider2D>().offset;
        boxcollider.size = GetComponent<BoxCollider2D>().size;

        this.DisableArea = area.AddComponent<SCR_DisablePhysicsInArea>();
        this.DisableArea.StartDisabledNameFilter = StartNameContainsFilter;
        this.DisableArea.FullyOverlappingCheckOutset = OverlapOutset;
        this.DisableArea.NameContainsFilter = NameContainsFilter;
    }

    private void CreateBuoyancyArea()
    {
        var area = new GameObject();
        area.transform.parent = transform.parent;
        area.name = this.name + " Buoyancy Area (Generated)";
        area.transform.position = this.transform.position;

        var boxcollider = area.AddComponent<BoxCollider2D>();

        Bounds bounds = OpenGraphic.transform.EncapsulatedBoundsOfSprites();
        // The area is placed at this object's position, so an offset relative to this position
        // centres its box on the open graphic.
        boxcollider.offset = bounds.center - this.transform.position;
        boxcollider.size = bounds.size;

        this.BuoyancyArea = area.AddComponent<SCR_CabinetBuoyancyArea>();
        this.BuoyancyArea.NameContainsFilter = this.NameContainsFilter;

        // Starts inactive; OnEvent turns it on only while the drawer is open.
        this.BuoyancyArea.gameObject.SetActive(false);
    }

    const float ColliderThickness = 0.1f;

    private void CreateColliders()
    {
        var newObj = new GameObject();
        newObj.transform.parent = transform.parent;
        newObj.name = this.name + " Collider (Generated)";
        newObj.transform.position = this.transform.position;

        var boxcollider = newObj.AddComponent<BoxCollider2D>();

        Bounds bounds = OpenGraphic.transform.EncapsulatedBoundsOfSprites();

        // Places a strip ColliderThickness tall just below the bottom edge of the open graphic.
        // For example, a bounds centre y of 2 and height 1 give a strip centred at y 1.45.
        boxcollider.transform.position = new Vector3(bounds.center.x, bounds.center.y - bounds.size.y / 2.0f - ColliderThickness / 2.0f, 0);
        boxcollider.size = new Vector2(bounds.size.x, ColliderThickness);

        Colliders = boxcollider.gameObject;

        var oneDir = newObj.AddComponent<SCR_OneDirectionObject>();

        Colliders.SetActive(false);
    }

    public override void OnEvent()
    {
        IsOpen = !IsOpen;

        // Chooses which objects get particles before DisableArea.Invoke changes them. Opening uses
        // the hidden objects, and closing uses those fully inside.
        OnTransitionParticles(IsOpen ? DisableArea.HiddenObjects : DisableArea.FullyOverlapping);

        ClosedGraphic.SetActive(!IsOpen);
        OpenGraphic.SetActive(IsOpen);

        // Passes true when closing and false when opening.
        DisableArea.Invoke(!IsOpen);
        Colliders.SetActive(IsOpen);

        BuoyancyArea.gameObject.SetActive(IsOpen);

        UpdateColliders();
    }

    private Vector2 colliderInitalCenter;
    private Vector2 colliderInitalSize;

    /// <summary>
    /// When open, the trigger and the disable area both take the open graphic's sprite bounds,
    /// offset from this object's position. When closed, both return to the shape recorded in Start.
    /// </summary>
    private void UpdateColliders()
    {
        if (IsOpen)
        {
            var bounds = OpenGraphic.transform.EncapsulatedBoundsOfSprites();
            Vector3 offset = bounds.center - this.transform.position;

            GetComponent<BoxCollider2D>().offset   = offset;
            GetComponent<BoxCollider2D>().size = bounds.size;

            DisableArea.GetComponent<BoxCollider2D>().offset = offset;
            DisableArea.GetComponent<BoxCollider2D>().size = bounds.size;
        }
        else
        {
            GetComponent<BoxCollider2D>().offset = colliderInitalCenter;

            GetComponent<BoxCollider2D>().size = colliderInitalSize;

            DisableArea.GetComponent<BoxCollider2D>().offset = colliderInitalCenter;

            DisableArea.GetComponent<BoxCollider2D>().size = colliderInitalSize;
        }
    }

    private void OnTransitionParticles(List<SCR_InGameObject> objects)
    {
        var obj = Resources.Load("Particles_EnterExitCabinet");

        int Min = 0;
        foreach (var a in objects)
        {
            // The check runs before the count goes up, so at most six particle effects are spawned
            // per transition.
            if (Min > 5)
                break;

            var pObj = Instantiate(obj, a.transform.position, Quaternion.identity) as GameObject;
            var particles = pObj.GetComponentsInChildrenByInterface<ParticleSystem>();

            // Each particle renderer copies the object's sprite sorting layer and order, so the
            // effect draws at the same depth as the object.
            foreach (var item in particles)
            {
                var renderer = a.GetComponent<SpriteRenderer>() ?? a.GetComponentInChildren<SpriteRenderer>();

                if (renderer != null)
                {
                    item.GetComponent<Renderer>().sortingLayerName = renderer.sortingLayerName;
                    item.GetComponent<Renderer>().sortingOrder = renderer.sortingOrder;
                }
            }

            Min++;
        }
    }
}
