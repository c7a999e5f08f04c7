/*
 * Runs the base trigger handling for tagged objects only while the door rotation's y is within 0.1
 * of zero, then parents the collider's parent under fridge.
 */
using UnityEngine;
using TouchScript.Gestures;

public class ColliderControllerFridge : ThreeDColliderController {
	
	public Transform fridge;
	
	public string tagName;
	
	public DoorActionRefrigerator fridgeDoor;
	
	protected override void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals(tagName)){
			if(Mathf.Abs(fridgeDoor.door.transform.rotation.y) <= 0.1){
				base.OnTriggerEnter(other);
				other.transform.parent.parent = fridge;
			}
		}
	}
	
}
