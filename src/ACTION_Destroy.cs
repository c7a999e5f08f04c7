/*
 * Destroys the assigned target object when the action fires.
 */
using UnityEngine;

// Destroy a target.
public class ACTION_Destroy : ActionEvent {
	public GameObject Target;

	public override void OnEvent ()
	{
		Destroy( Target );
	}
}
