/*
 * While the manager reports dumplings cooking, the object shuttles left and right around its
 * starting x. Each physics tick it moves 0.2, reversing once it passes 0.8 to either side.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;


public class AnimateDumpling : MonoBehaviour {

	public CookingManager manager;

	private bool moveRight;
	/// <summary>
	/// Captured in Awake so the swing stays centred on the placed position.
	/// </summary>
	private Vector3 originalPosition;
	// Use this for initialization
	void Awake () {
		originalPosition = transform.position;
	}

	void FixedUpdate() {
		if (manager.dumplingsCooking) {
			if (moveRight) {
				transform.position = new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z);
				if (transform.position.x > originalPosition.x + 0.8f) {
					moveRight = false;
				}
			}
			else {
				transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
				if (transform.position.x < originalPosition.x - 0.8f) {
					moveRight = true;
				}
			}
		} 
	}
}
