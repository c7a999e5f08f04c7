/*
 * On each event, sets canDraw to setTo on the DrawLineWithMouse of the assigned object, if that
 * object has one.
 */
using UnityEngine;

public class ACTION_setDrawingEnable : ActionEvent
{
    public GameObject drawingObject;
    public bool setTo = true;
		public override void OnEvent()
		{
       if(drawingObject != null) {
			DrawLineWithMouse newDrawing = drawingObject.GetComponent<DrawLineWithMouse> ();
        	if(newDrawing != null) {
        		newDrawing.canDraw = setTo;
        	}
        
        } else {
        	// With no object assigned, canDraw is set to false on every DrawLineWithMouse found in
        	// the scene.
        	DrawLineWithMouse[] drawings = GameObject.FindObjectsOfType<DrawLineWithMouse>();
        	if (drawings != null) {
        		foreach (DrawLineWithMouse drawing in drawings) {
        			drawing.canDraw = false;
        		}
        	}
        }
    }
}
