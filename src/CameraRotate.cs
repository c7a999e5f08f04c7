/*
 * Turns this object about the world Y axis from horizontal mouse input; the reference value read
 * in Start is never updated, so each frame's turn scales with how far the axis differs from that
 * first reading, and Slerp applies only a deltaTime * smoothFactor share of it.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {

	public float rotateSpeed;
	public float smoothFactor;
	
	private float previousMouseX;
	
	// Use this for initialization
	private void Awake()
	{
	}
	
	void Start () {
		previousMouseX = Input.GetAxis("Mouse X");
	}
	
	// Update is called once per frame
	void Update () {
		float amountToRotate = rotateSpeed * (previousMouseX - Input.GetAxis("Mouse X"));
		amountToRotate *= Time.deltaTime;

		var rot = Quaternion.Euler(0f, amountToRotate, 0f) * transform.rotation;
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * smoothFactor);
	}
}
