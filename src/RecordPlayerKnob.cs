/*
 * Forwards each tap on the knob to the static RecordPlayer's ToggleAudio. RecordPlayer.Start
 * assigns that reference, and the subscription is skipped when no TapGesture is attached.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;

public class RecordPlayerKnob : MonoBehaviour {
	public static RecordPlayer player;

	protected virtual void OnEnable() {
		if (GetComponent<TapGesture>() != null) {
			GetComponent<TapGesture> ().Tapped += ToggleAudio;
		}

	}
	
	protected virtual void OnDisable() {
		if (GetComponent<TapGesture>() != null) {
			GetComponent<TapGesture> ().Tapped -= ToggleAudio;
		}
	}


	public void ToggleAudio(System.Object sender, System.EventArgs e) {
		player.ToggleAudio ();
	}
}
