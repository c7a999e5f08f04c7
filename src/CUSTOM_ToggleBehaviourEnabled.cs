using UnityEngine;

/// <summary>
/// Each event flips the enabled state of the Target component.
/// </summary>
public class CUSTOM_ToggleBehaviourEnabled: ActionEvent {
	
	public Behaviour Target;
	
	public override void OnEvent () {
		Target.enabled = !Target.enabled;
	}
}
