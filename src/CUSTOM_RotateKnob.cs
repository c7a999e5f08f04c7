/*
 * Rotates this object back and forth around z by rotDegree, switching direction on each event.
 */
using UnityEngine;

public class CUSTOM_RotateKnob : ActionEvent
{
	public bool left;
	
	public float rotDegree = 25f;
	
	public override void OnEvent() {
		// Two events in a row return the knob to its starting angle.
		if (left) {
			transform.Rotate(new Vector3(0, 0, rotDegree));
			left = false;
		} else {
			transform.Rotate(new Vector3(0, 0, -rotDegree));
			left = true;
		}
	}
}
