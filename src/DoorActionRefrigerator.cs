/*
 * Animates a swipe-driven fridge door and tells the fridge's collider controller to switch
 * objects. Each tick, after the base swing, it raises the door sprite's sorting order once the
 * door has turned far enough. Past a larger turn it disables the shelf colliders and freezes every
 * rigidbody under turnOffFridge, and it undoes this once the door turns back.
 */
using UnityEngine;


using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DoorActionRefrigerator : DoorActionSwipe {

	public ColliderControllerFurniture fridge;
	public SpriteRenderer fridgeDoor;
	public GameObject turnOffFridge;
	public BoxCollider[] shelfColliders;

	private bool turnedOff = false;

	public void Start () {
		// Starts flagged open, so the first swipe gets a negative target and turns the door the
		// opposite way.
		isOpen = true;
	}

	public override void BeginDoorAnimation () {
		base.BeginDoorAnimation();
		fridge.switchObjects = true;
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
		
		if (Mathf.Abs(door.transform.rotation.y) >= 0.7) {
			fridgeDoor.sortingOrder = 11;
		}
		else {
			fridgeDoor.sortingOrder = 1;
		}

		if (Mathf.Abs(door.transform.rotation.y) >= 0.8) {
			for (int i = 0; i < shelfColliders.Length; i ++) {
				shelfColliders[i].enabled = false;
			}
			foreach (Transform child in turnOffFridge.GetComponentsInChildren<Transform>()) {
				BoxCollider box = child.GetComponent<BoxCollider>();
				if (box) {
					box.enabled = false;
				}
				Rigidbody body = child.GetComponent<Rigidbody>();
				if (body) {
					body.useGravity = false;
					body.isKinematic = true;
				}
			}
			// turnedOff records that the freeze was applied, so the restore branch runs once
			// instead of every tick.
			turnedOff = true;
		}
		else if (turnedOff) {
			for (int i = 0; i < shelfColliders.Length; i ++) {
				shelfColliders[i].enabled = true;
			}
			foreach (Transform child in turnOffFridge.GetComponentsInChildren<Transform>()) {
				BoxCollider box = child.GetComponent<BoxCollider>();
				if (box) {
					box.enabled = true;
				}
				Rigidbody body = child.GetComponent<Rigidbody>();
				if (body) {
					body.useGravity = true;
					body.isKinematic = false;
				}
			}
			turnedOff = false;
		}
	}
}
