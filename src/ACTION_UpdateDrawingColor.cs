/*
 * Passes its colour string to the assigned DrawLineWithMouse on each event; with none assigned,
 * nothing happens.
 */
using UnityEngine;

public class ACTION_UpdateDrawingColor : ActionEvent
{
    public string newColour;
    public DrawLineWithMouse drawingObject;
		public override void OnEvent()
		{
        if(drawingObject != null)
            drawingObject.UpdateColor(newColour);
    }
}
