using UnityEngine;

// Sends a message (not broadcast) to a target object.
public class ACTION_SendMessage : ActionEvent {

	public GameObject Target;
	public string MethodName;

	public override void OnEvent ()
	{
		Target.SendMessage( MethodName );
	}
}
