/*
 * A DoorAction that refuses to start its swing while its washing machine is running, whether a
 * gesture or OpenDoor triggers it.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class WashingDoor : DoorAction {
	
	public WashingMachine washer;

	public void OpenDoor(bool flag) {
		if (!washer.isWashing) {
			BeginDoorAnimation();
		}
	}

	public override void BeginDoorAnimation () {
		if (!washer.isWashing) {
			base.BeginDoorAnimation();
		}
	}
}
