/*
 * Sends the event on click unless a long press came before that click.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class CUSTOM_OnShortClick : Trigger, IOnClick, IOnLongPress{
	bool tooLong = false;

		
	public void OnLongPress()
	{
		tooLong = true;
	}
	
	public void OnClick()
	{
		if (!tooLong)
			SendEvent();
		// Every click clears the flag, so a long press suppresses only the next click.
		tooLong = false;
	}
	
	
}
