using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each click pauses or resumes all audio, and the button's colored object is deselected while
/// sound is off. The new state is logged, and it is applied again after every level load.
/// </summary>
public class CUSTOM_ToggleSound : MonoBehaviour {

	public bool listenerPaused = false;
	public CUSTOM_ColoredObject coloredObject;

	// Use this for initialization
	void Start () {
	}
	
	public void OnClick () {
		listenerPaused = !listenerPaused;

		if (listenerPaused) {
			// Deselecting restores the object's start color; registering again gives it the shared
			// color.
			coloredObject.RemoveSelf();
		} else {
			coloredObject.RegisterSelf();
		}

		AudioListener.pause = listenerPaused;
		
		string onOrOff = (listenerPaused) ? "OFF" : "ON";
		
		var eventProperties = new Dictionary<string, object>
		{
			{"Setting", onOrOff}
		};
		
		Amplitude.Instance.logEvent("Tap Sound", eventProperties);
	}

	void OnLevelWasLoaded () {
		AudioListener.pause = listenerPaused;
	}
}
