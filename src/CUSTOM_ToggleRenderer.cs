/*
 * Flips the assigned renderer's enabled flag on each event, showing or hiding it.
 */
using UnityEngine;

public class CUSTOM_ToggleRenderer : ActionEvent
{
	public Renderer rendr;

	public override void OnEvent()
	{
		rendr.enabled = !rendr.enabled;
	}
}
