/*
 * Sets the named bool parameter on this object's Animator to SetTo. Does nothing if there is no
 * Animator.
 */
using UnityEngine;

public class CUSTOM_SetMechanimBool : ActionEvent
{
	public bool SetTo;
	public string MecanimBool = "CanLookForToy";

	public override void OnEvent()
	{
		var anim = GetComponent<Animator>();
		if(anim)
		{
			anim.SetBool(MecanimBool, SetTo);
		}
	}
}
