/*
 * On each event, flips the localized-label visibility flag and passes it to LocalizationManager.
 */
using UnityEngine;

public class TEST_ToggleLocalizedLabels : ActionEvent {

	public bool Visible = false;

	public void Start()
	{
	}

	public override void OnEvent()
	{
		Visible = !Visible;
		UpdateGraphics();
	}

	/// <summary>
	/// Can also be called directly to reapply the current value without toggling.
	/// </summary>
	public void UpdateGraphics()
	{
		LocalizationManager.Instance.SetVisiblity(Visible);
	}
}
