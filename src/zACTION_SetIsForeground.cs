/*
 * On each event, copies its BlockEvents flag onto the target SCR_IsForeground.
 */
using UnityEngine;

public class zACTION_SetIsForeground : ActionEvent
{
	public SCR_IsForeground Target;
	public bool BlockEvents;
	
	public override void OnEvent()
	{
		Target.BlockEvents = BlockEvents;
	}
	
}
