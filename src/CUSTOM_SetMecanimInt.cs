/*
 * Sets the named integer parameter on this object's Animator to Value on each event. Does nothing
 * if there is no Animator.
 */
using UnityEngine;

public class CUSTOM_SetMecanimInt : ActionEvent
{
	public int Value;
	public string MecanimInteger = "IndexOfActivities";

	public override void OnEvent()
	{
		Animator anim = GetComponent<Animator>();
		if(anim)
		{
			anim.SetInteger(MecanimInteger, Value);
		}
	}
}
