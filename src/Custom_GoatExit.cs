/*
 * When its event runs, marks the goat as out in the right room's persistent data.
 */
using UnityEngine;

public class Custom_GoatExit : ActionEvent {

	public SCR_YemenFirstFloorRightPersistentData persistentDataScript;

	public override void OnEvent()
	{
		persistentDataScript.isGoatOut = true;
	}
}
