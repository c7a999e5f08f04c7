/*
 * Stores Time.time in sparkleTimer when the object starts.
 */
using UnityEngine;

public class ZoomSprite : MonoBehaviour {

	float sparkleTimer;

	// Use this for initialization
	void Start () {
		sparkleTimer = Time.time;
	}
	
	void FixedUpdate () {
	
	}
}
