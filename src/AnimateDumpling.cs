using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;


public class AnimateDumpling : MonoBehaviour {

	public CookingManager manager;

	private bool moveRight;
	private Vector3 originalPosition;
	// Use this for initialization
	void Awake () {
		transform.position = originalPosition;
	}

	void FixedUpdate() {
		if (manager.dumplingsCooking) {
			if (moveRight) {
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
				if (transform.position.x > originalPosition.x + 0.8f) {
					moveRight = false;
				}
			}
			else {
				transform.position = new Vector3(transform.position.x, transform.position.y - 0.2f, transform.position.z);
				if (transform.position.x < originalPosition.x - 0.8f) {
					moveRight = false;
				}
			}
		} 
	}
}
