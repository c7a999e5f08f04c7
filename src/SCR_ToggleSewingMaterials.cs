/*
 * When the event fires, activates Target and then deactivates every object in TurnOffTargets, so a
 * Target that is also in that list ends up off.
 */
using UnityEngine;

public class SCR_ToggleSewingMaterials: ActionEvent {
	
	public GameObject Target;
	public GameObject[] TurnOffTargets;
	
	public override void OnEvent() {
		Target.SetActive(true);
		foreach(GameObject target in TurnOffTargets) {
			target.SetActive(false);
		}
	}
	
}
