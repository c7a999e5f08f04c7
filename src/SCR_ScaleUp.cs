/*
 * On event, multiplies this object's scale by scaleAmount immediately.
 */
using UnityEngine;

public class SCR_ScaleUp : ActionEvent 
{

	public float scaleAmount = 1.2f;
	
	public SCR_ScaleUp()
	{
		
	}
	
	public override void OnEvent()
	{
		// Repeated events compound: 1 becomes 1.2, then 1.44.
		var newScale = transform.localScale * scaleAmount;
		transform.localScale = newScale;
	}

}
