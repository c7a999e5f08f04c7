/*
 * Flips the target's own active flag each time the action fires.
 */
using UnityEngine;

// Toggles a target.
public class ACTION_Toggle : ActionEvent {
	public GameObject Target;

	public override void OnEvent ()
	{
		Target.SetActive( !Target.activeSelf );
	}
}
