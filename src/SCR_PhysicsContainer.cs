/*
 * A trigger that collects colliders of non-kinematic rigidbodies while its object is not on the
 * Dragging layer. When the object moves onto that layer, it puts every collected SCR_InGameObject
 * onto Dragging and wakes it so it moves along. DragEnd removes that physics data and empties the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Collider2D))]
public class SCR_PhysicsContainer : MonoBehaviour
{
    private int dragging;
    private bool wasDragging = false;

    List<Collider2D> overlapping = new List<Collider2D>();
    
    public void Awake()
    {
        dragging = LayerMask.NameToLayer("Dragging");
        GetComponent<Collider2D>().isTrigger = true;
    }
    
    public void FixedUpdate()
    {
        var isDragging = gameObject.layer == dragging;

        // Acts only on the step when dragging begins, not on every dragging step.
        if (isDragging != wasDragging && isDragging)
        {
            foreach (var obj in overlapping)
            {
                var transform = obj.GetComponent<SCR_InGameObject>();

                if (transform != null)
                {
                    transform.AddPhysicsData(this, layer: LayerMask.NameToLayer("Dragging"));
                    transform.ForceWakeUp();
                }
            }
        }

        wasDragging = isDragging;
    }

    public void DragEnd()
    {
        foreach (var obj in overlapping)
        {
            var transform = obj.GetComponent<SCR_InGameObject>();

            if (transform != null)
            {
                transform.RemovePhysicsData(this);
                // Each object is refreshed after its data is removed so it drops back to its
                // normal physics layer.
                transform.OverlapIgnore();
                transform.ForceRefresh();
            }
        }

        overlapping.Clear();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Nothing is collected during a drag, so the set stays as it was when the drag began.
        if(gameObject.layer != dragging && !other.isTrigger && other.attachedRigidbody != null && !other.attachedRigidbody.isKinematic)
        {
            overlapping.Add(other);
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (gameObject.layer != dragging)
        {
            // Removes every copy, in case the same collider entered more than once.
            overlapping.RemoveAll(a => a == other);
        }
    }
}
