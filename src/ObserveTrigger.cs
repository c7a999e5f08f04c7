/*
 * Builds a trigger collider that copies the shape of the parent's box, circle or polygon collider.
 * For each registered DisableCollisionTriggerData it counts the colliders of that record's target
 * rigidbody that overlap the trigger. The GameObject is activated when an observer is added and
 * deactivated once the last observer is removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObserveTrigger : MonoBehaviour
{
    public List<DisableCollisionTriggerData> disableObserve = new List<DisableCollisionTriggerData>();

    public ObserveTrigger()
    {

    }

    public void Start()
    {
        CreateCollider();
    }

    /// <summary>
    /// Rebuilds the collider only when one already exists.
    /// </summary>
    public void Reset()
    {
        if (this.GetComponent<Collider2D>() != null)
        {
            Object.DestroyImmediate(this.GetComponent<Collider2D>());
            CreateCollider();
        }
    }

    private void CreateCollider()
    {
        // Transform is reset to identity so the copied shape lines up with the parent's collider.
        this.transform.localPosition = Vector2.zero;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = Vector3.one;

        var childCollider = this.transform.parent.GetComponent<Collider2D>();

        var scale = new Vector2(1f, 1f);

        var offset = new Vector2(0, 0);

        if (childCollider is BoxCollider2D)
        {
            var box = childCollider as BoxCollider2D;
            var newCollider = this.gameObject.AddComponent<BoxCollider2D>();
            newCollider.size = new Vector2(box.size.x * scale.x, box.size.y * scale.y);
            newCollider.offset = box.offset + offset;
        }
        else if (childCollider is CircleCollider2D)
        {
            var circle = childCollider as CircleCollider2D;
            var newCollider = this.gameObject.AddComponent<CircleCollider2D>();
            newCollider.radius = circle.radius * Mathf.Max(scale.x, scale.y);
            newCollider.offset = circle.offset + offset;
        }
        else if (childCollider is PolygonCollider2D)
        {
            var poly = childCollider as PolygonCollider2D;
            var newCollider = this.gameObject.AddComponent<PolygonCollider2D>();
            // Only the points are copied; the polygon offset is not.
            newCollider.points = poly.points;
        }

        this.GetComponent<Collider2D>().isTrigger = true;
    }

    public DisableCollisionTriggerData AddObserve(DisableCollisionController controller, Rigidbody2D target)
    {
        var newObserve = new DisableCollisionTriggerData(controller, target);
        disableObserve.Add(newObserve);
        // Reactivates the object so trigger callbacks resume after a previous deactivation.
        gameObject.SetActive(true);
        return newObserve;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Matches on the attached rigidbody, so every collider of a compound target counts
        // separately. Two colliders of one target inside give OverlapCount 2. Only the first
        // matching record is updated.
        var obs = disableObserve.Find(a => a.Target == other.attachedRigidbody);

        if (obs != null)
        {
            ++obs.OverlapCount;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        var obs = disableObserve.Find(a => a.Target == other.attachedRigidbody);

        if (obs != null)
        {
            --obs.OverlapCount;
        }
    }

    public void RemoveObserve(DisableCollisionTriggerData data)
    {
        disableObserve.Remove(data);

        DisableIfNoObservers();
    }

    private void DisableIfNoObservers()
    {
        if (disableObserve.Count == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
