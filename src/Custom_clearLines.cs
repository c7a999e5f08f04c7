/*
 * On each event, clears the DrawLineWithMouse on drawingObject, or on this object when
 * drawingObject is unset. clearLinesOnly makes it call ClearLinesOnly instead of Clear. If the
 * chosen object has no DrawLineWithMouse, nothing happens.
 */
using Vectrosity;
using UnityEngine;

public class Custom_clearLines : ActionEvent
{
    public GameObject drawingObject;
    public bool clearLinesOnly;

    public override void OnEvent()
    {
        if (clearLinesOnly == false)
        {
            // The two conditions exclude each other, so at most one object is cleared.
            if (drawingObject == null && gameObject.GetComponent<DrawLineWithMouse>() != null)
            {
                gameObject.GetComponent<DrawLineWithMouse>().Clear();
            }
            if (drawingObject != null && drawingObject.GetComponent<DrawLineWithMouse>() != null)
            {
                drawingObject.GetComponent<DrawLineWithMouse>().Clear();
            }
        }
        else
        {
            if (drawingObject == null && gameObject.GetComponent<DrawLineWithMouse>() != null)
            {
                gameObject.GetComponent<DrawLineWithMouse>().ClearLinesOnly();
            }
            if (drawingObject != null && drawingObject.GetComponent<DrawLineWithMouse>() != null)
            {
                drawingObject.GetComponent<DrawLineWithMouse>().ClearLinesOnly();
            }
        }
    }
}
