/*
 * Destroys the GameObject of every active DumplingObject in the scene when the event fires.
 */
using UnityEngine;

public class CUSTOM_DestroyDumplings : ActionEvent {
	
	private DumplingObject[] dumplingsCooking;

	public override void OnEvent(){
		// The field keeps only the result of the latest search.
		dumplingsCooking = FindObjectsOfType<DumplingObject>();
		foreach(var dumpling in dumplingsCooking){
			Destroy(dumpling.gameObject);
		}
	}
}
