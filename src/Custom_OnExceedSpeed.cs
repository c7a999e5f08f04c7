/*
 * Checked each physics step: sends the event once when horizontal speed exceeds speedLimit. It
 * re-arms only after that speed drops below 2.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody2D))]
public class Custom_OnExceedSpeed : Trigger {
	private bool hasTriggered = false;
	public float speedLimit = 55f;

	public void FixedUpdate () 
	{
		Rigidbody2D rgd2D = gameObject.GetComponent<Rigidbody2D> ();
		if (Mathf.Abs (rgd2D.velocity.x) > speedLimit && !hasTriggered) {
			SendEvent ();
			hasTriggered = true;
			print(" flyinggg ");
		} else if (Mathf.Abs (rgd2D.velocity.x) < 2f && hasTriggered) {
			hasTriggered = false;
		}
	}
}
