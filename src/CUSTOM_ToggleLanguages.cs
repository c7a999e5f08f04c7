using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mirrors the label visibility on a toggle button, starting from the colored object's selection.
/// It then flips it on each click and logs the new ON or OFF state.
/// </summary>
public class CUSTOM_ToggleLanguages : MonoBehaviour {

	public bool visible;
	public CUSTOM_ColoredObject coloredObject;

	// Use this for initialization
	void Start () {
		visible = coloredObject.isSelected;
	}
	
	public void OnClickButton() {
		visible = !visible;

		FindObjectOfType<LocalizationManager>().SetVisiblity(visible);

		string onOrOff = (visible) ? "ON" : "OFF";

		var eventProperties = new Dictionary<string, object>
		{
			{"Setting", onOrOff}
		};
		
		Amplitude.Instance.logEvent("Tap Labels", eventProperties);
	}
}
