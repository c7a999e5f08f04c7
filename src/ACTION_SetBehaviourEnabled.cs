using UnityEngine;

// Sets a behaviour target's enabled state.
public class ACTION_SetBehaviourEnabled : ActionEvent
{
	public Behaviour Target;
	public bool SetTo = true;
	
	public override void OnEvent ()
	{
		Target.enabled = SetTo;
	}
}
