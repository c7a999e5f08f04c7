/*
 * In Awake, instantiates the Prefab_DoorController resource as a child and moves this component's
 * graphics and toggle objects under the matching objects of the generated DoorController. The box
 * colliders of the open and closed graphics are made triggers, and their shapes are copied onto
 * the controller's contain areas and buttons so those areas match the authored graphics.
 */
using UnityEngine;

public class SCR_ContainDoor : MonoBehaviour
{
    const string DoorControllerPrefab = "Prefab_DoorController";

    [Header("Contains Graphics and BoxCollider2D for contain areas.")]
    public GameObject OpenGraphic;
    public GameObject CloseGraphic;

    [Header("Toggled on open / close, for example interior colliders of fridge.")]
    public GameObject EnableWhenOpen;
    public GameObject EnableWhenClosed;

    [Header("Only objects that contain this string can go inside. must be set.")]
    public string NameFilter = string.Empty;

    public void Awake()
    {
        var prefab = Resources.Load(DoorControllerPrefab);

        var instance = Instantiate(prefab) as GameObject;

        instance.transform.parent = transform;
        // Places the generated door at this object's origin with no local rotation.
        instance.transform.localPosition = Vector2.zero;
        instance.transform.localRotation = Quaternion.identity;
        instance.name = prefab.name + " (Generated)";
        DoorController c = instance.GetComponent<DoorController>();

        // Setting the parent keeps each graphic's world placement while making it follow the
        // controller's open and closed graphic objects.
        OpenGraphic.transform.parent = c.OpenGraphic.transform;
        CloseGraphic.transform.parent = c.CloseGraphic.transform;

        CloseGraphic.SetActive(true);

        EnableWhenOpen.transform.parent = c.EnableWhenOpen.transform;
        EnableWhenClosed.transform.parent = c.EnableWhenClosed.transform;

        var openBounds = OpenGraphic.GetComponent<BoxCollider2D>();
        var closeBounds = CloseGraphic.GetComponent<BoxCollider2D>();
        openBounds.isTrigger = true;
        closeBounds.isTrigger = true;

        // The open-behind area shares the open shape, while the opened-close and closed buttons
        // take the closed shape.
        MirrorCollider(c.ContainOpen.GetComponent<BoxCollider2D>(), openBounds);
        MirrorCollider(c.ContainOpenBehind.GetComponent<BoxCollider2D>(), openBounds);
        MirrorCollider(c.ContainClosed.GetComponent<BoxCollider2D>(), closeBounds);

        MirrorCollider(c.ButtonWhenOpenedOpen.GetComponent<BoxCollider2D>(), openBounds);
        MirrorCollider(c.ButtonWhenOpenedClose.GetComponent<BoxCollider2D>(), closeBounds);
        MirrorCollider(c.ButtonWhenClosed.GetComponent<BoxCollider2D>(), closeBounds);
    }

    /// <summary>
    /// Copies world position and rotation, local scale, and the collider offset and size.
    /// </summary>
    private void MirrorCollider(BoxCollider2D to, BoxCollider2D from)
    {
        to.transform.position = from.transform.position;
        to.transform.rotation = from.transform.rotation;
        to.transform.localScale = from.transform.localScale;
        
        to.offset = from.offset;
        to.size = from.size;
    }
}
