/*
 * When anything enters the trigger, a timer starts. Three or more seconds later, that object is
 * moved to the ball's starting position and the ball's velocity is set to zero.
 */
using UnityEngine;

public class RollingBallBound : MonoBehaviour {
	public Transform ballPosition;
	public Rigidbody ballRigid;
	private Vector3 originalPosition;
	private float initializeTimer;
	private Collider colliderPos;
	// Use this for initialization
	void Start () {
		originalPosition = ballPosition.position;
		initializeTimer = 0;
	}

	void OnTriggerEnter(Collider other) {
		// A later entry restarts the timer and replaces the stored collider, so only the last
		// object to enter gets moved.
		initializeTimer = Time.time;
		colliderPos = other;
	}

	// Update is called once per frame
	void Update () {
		if (initializeTimer > 0) {
			if (Time.time - initializeTimer >= 3) {
				colliderPos.transform.position = originalPosition;
				ballRigid.velocity = new Vector3(0,0,0);

				initializeTimer = 0;
			}
		}
	}

}
