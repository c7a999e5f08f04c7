/*
 * Flips isOn on each press and drives the outdoor light opposite to it: turning on disables the
 * light, and turning off enables it.
 */
using UnityEngine;

public class ToggleDirectionalLight : MonoBehaviour {

	public bool isOn = true;
	public Light outdoorLight;

	protected virtual void OnEnable () 	//register for press event
	{
		// Removing the handler in OnDisable keeps it from being attached twice.
		GetComponent<TouchScript.Gestures.PressGesture>().Pressed += lightHandler;
	}

	void OnDisable () 	//unregister just in case
	{
		GetComponent<TouchScript.Gestures.PressGesture>().Pressed -= lightHandler;
	}

	protected virtual void lightHandler(object sender, System.EventArgs e)
	{
		isOn = !isOn;

		if(isOn){
			print (" disable directional light");

			outdoorLight.enabled = false;
		}else{
			print (" enable directional light");

			outdoorLight.enabled = true;
		}
	}
}
