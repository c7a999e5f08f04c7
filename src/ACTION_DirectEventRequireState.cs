using UnityEngine;

// Triggers an OnDirectEvent listener if the target's active state matches TargetIsActive.
public class ACTION_DirectEventRequireState : ActionEvent {
	[Header("Sends an event directly to another script.")]
	public TRIGGER_OnDirectEvent Event;
	public GameObject Target;
	public bool TargetIsActive = false;

	public override void OnEvent ()
	{
		if( Event != null && Target.activeInHierarchy == TargetIsActive ){
			Event.ExternalActivate();
		}
	}

}
