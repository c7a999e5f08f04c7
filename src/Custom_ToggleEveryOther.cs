/*
 * Activates directEvent on every second event and resets the count, so it fires on events 2, 4 and
 * 6.
 */
using UnityEngine;

public class Custom_ToggleEveryOther : ActionEvent {

	public TRIGGER_OnDirectEvent directEvent;

	private int count;
	public override void OnEvent ()
	{
		if (count < 2) {
			count += 1;
		}
		if(count == 2)
		{
			if(directEvent != null)
			{
				directEvent.ExternalActivate();
			}
			count = 0;
		}
	}

}
