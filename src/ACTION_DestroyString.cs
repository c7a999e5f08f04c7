/*
 * Finds the active object named TargetName when the event fires and destroys it, if one is found.
 */
using UnityEngine;

public class ACTION_DestroyString: ActionEvent {
	
	public string TargetName;
	
	public override void OnEvent() {
		GameObject obj = GameObject.Find(TargetName);
		if(obj != null) {
			Destroy(obj);
		}
	}
}
