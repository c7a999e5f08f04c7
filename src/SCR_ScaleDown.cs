/*
 * On event, tweens this object's scale back to exactly one over 0.5 seconds with a sine ease-in.
 */
using UnityEngine;

public class SCR_ScaleDown : ActionEvent
{
    
	public SCR_ScaleDown()
	{
		
	}
	
	public override void OnEvent(){
		// The target is an absolute scale, so it undoes any number of SCR_ScaleUp steps.
		iTween.ScaleTo( this.transform.gameObject, iTween.Hash(
		 "scale", Vector3.one,
		 "easetype", "easeInSine",
		 "time", 0.5f
		 ));
	}
}
