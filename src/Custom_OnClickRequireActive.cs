using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class Custom_OnClickRequireActive : Trigger, IOnClick {
	
	public GameObject RequireActive;
	
	//Add Check for requireActive before sending out 'event'.
	public void OnClick() {
		if(RequireActive != null) {
			if(RequireActive.activeSelf) {
				SendEvent();
			}
		}
	}
}
