/*
 * Starts a spotlight disabled; TurnOffSunlight sets the spotlight's enabled state to the value
 * passed in.
 */
using UnityEngine;

public class GerInteriorSunlight : MonoBehaviour {

	public Light spotlight;

	void Awake () {
		spotlight.enabled = false;
	}

	public void TurnOffSunlight(bool isOn){
		spotlight.enabled = isOn;
	}
}
