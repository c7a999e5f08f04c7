/*
 * On event, activates or deactivates Target according to SetTo; a null Target is skipped.
 */
using UnityEngine;

public class Custom_SetGameObjectEnableCheckNUll : ActionEvent {
	
	public GameObject Target;
	public bool SetTo = true;
	public override void OnEvent () {
		if(Target != null)
		{
			Target.SetActive(SetTo);
		}
	}
}
