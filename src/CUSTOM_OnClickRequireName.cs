/*
 * Sends the event on click only when this GameObject's name exactly matches nameRequired.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class CUSTOM_OnClickRequireName : Trigger, IOnClick {

	public string nameRequired;
	
	public void OnClick()
	{
		if (gameObject.name == nameRequired)
		{
			SendEvent();
		}
	}
}
