/*
 * Turns the main camera about the world Y axis from horizontal mouse input; the camera transform
 * is cached in Awake, the reference reading from Start is never updated, and Slerp applies only a
 * deltaTime * smoothFactor share of each frame's turn.
 */
using UnityEngine;

public class MainCameraRotate : MonoBehaviour {

	public float rotateSpeed, smoothFactor;

	private Transform cam;

	private float previousMouseX;

	private void Awake() {
		cam = Camera.main.transform;
	}

	// Use this for initialization
	void Start () {
		previousMouseX = Input.GetAxis ("Mouse X");
	}
	
	// Update is called once per frame
	void Update () {
		float amountToRotate = rotateSpeed * (previousMouseX - Input.GetAxis("Mouse X"));
		amountToRotate *= Time.deltaTime;
		
		var rot = Quaternion.Euler(0f, amountToRotate, 0f) * cam.rotation;
		cam.rotation = Quaternion.Slerp(cam.rotation, rot, Time.deltaTime * smoothFactor);
	}
}
