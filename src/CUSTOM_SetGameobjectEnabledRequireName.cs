/*
 * On event, sets target active or inactive only if this GameObject's name exactly matches
 * nameRequired.
 */
using UnityEngine;

public class CUSTOM_SetGameobjectEnabledRequireName : ActionEvent {
	
	public string nameRequired;
	public GameObject target;
	public bool setTo;
	
	public override void OnEvent(){
		if (gameObject.name == nameRequired)
			target.SetActive(setTo);
	}

}
