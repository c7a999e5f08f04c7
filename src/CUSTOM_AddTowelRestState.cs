using UnityEngine;

/// <summary>
/// When the event fires, assigns the onRest sprite to the cloth's SwitchToOnRest field.
/// </summary>
public class CUSTOM_AddTowelRestState: ActionEvent {
	
	public SCR_Cloth cloth;
	public Sprite onRest;
	
	public override void OnEvent () {
		cloth.SwitchToOnRest = onRest;
	}
}
