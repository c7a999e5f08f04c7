/*
 * Starts swinging as soon as it wakes, with the main door sprite hidden. Once the door turns far
 * enough, it shows the alternate sprites, hides the main one, and resizes and shifts the box
 * collider to the closed-door values. Turning back restores the sprites and the collider size
 * saved in Start.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class HallwayDoorAction : DoorAction {

	public SpriteRenderer[] turnOffDoor;
	public SpriteRenderer turnOffMainDoor;
	public bool turnedOff;
	public float doorClosedWidth = 0.95f;
	public float doorClosedXOffset = 3.56f;
	
	private float originalWidth;
	private float originalXOffset;
	private BoxCollider box;
	
	protected void Start () 
	{
		box = GetComponent<BoxCollider>();
		if (!box) {
			return;
		}
		originalWidth = box.size.x;
		originalXOffset = box.center.x;
	}
	
	protected override void Awake ()
	{
		base.Awake();
		turnOffMainDoor.enabled = false;
		BeginDoorAnimation();
	}
	
	protected override void FixedUpdate ()
	{
		base.FixedUpdate();
		
		// Compares the quaternion's y component; 0.7 is roughly a 90-degree turn about y.
		if (Mathf.Abs(door.transform.rotation.y) >= 0.7) {
			for (int i = 0; i < turnOffDoor.Length; i ++) {
				turnOffDoor[i].enabled = true;
			}
			turnOffMainDoor.enabled = false;
			turnedOff = true;
			box.size = new Vector3(doorClosedWidth, box.size.y, box.size.z);
			box.center = new Vector3(doorClosedXOffset, box.center.y, box.center.z);
		}
		else if (turnedOff) {
			for (int i = 0; i < turnOffDoor.Length; i ++) {
				turnOffDoor[i].enabled = false;
			}
			turnOffMainDoor.enabled = true;
			turnedOff = false;
			box.size = new Vector3(originalWidth, box.size.y, box.size.z);
			box.center = new Vector3(originalXOffset, box.center.y, box.center.z);
		}
	}
}
