/*
 * When its event runs, marks the goat as gone from the left room's persistent data.
 */
using UnityEngine;

public class Custom_SetGoatExitData : ActionEvent {

	public SCR_YemenFirstFloorLeftPersistentData persistentDataScript;

	public override void OnEvent()
	{
		persistentDataScript.hasGoatLeft = true;
	}
}
