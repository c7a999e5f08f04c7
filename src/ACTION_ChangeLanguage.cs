/*
 * Switches the localization manager to a fixed language code whenever this action fires.
 */
using UnityEngine;

public class ACTION_ChangeLanguage : ActionEvent {
	public string TargetLangauge = "en";

	public override void OnEvent ()
	{
		LocalizationManager.Instance.SetLanguage( TargetLangauge );
	}
}
