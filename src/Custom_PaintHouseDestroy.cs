/*
 * On event, if no DrawLineWithMouse exists in the scene, activates directEvent after Delay
 * seconds. Each such event starts its own delayed activation.
 */
using UnityEngine;
using System.Collections;

public class Custom_PaintHouseDestroy : ActionEvent 
{
	public TRIGGER_OnDirectEvent directEvent;
	public float Delay = 3f;
	
	public override void OnEvent ()
	{
		DrawLineWithMouse mouseDraw = FindObjectOfType<DrawLineWithMouse>();
		if(mouseDraw == null)
		{
			StartCoroutine(activeEventAfterDelay()); 
		}
	}
	
	IEnumerator activeEventAfterDelay()
	{
		yield return new WaitForSeconds(Delay);
		directEvent.ExternalActivate();
	}		
}
