/*
 * Zooms the main camera by moving its position directly, with no use of CameraController. Only a
 * scale gesture's Began event is handled. A scale above 1 aims the camera at the pinch centre at
 * depth maxZoomZ, and a scale below 1 aims it back at the position saved by the last zoom-in.
 * FixedUpdate then lerps toward that target by elapsed time, and the state never returns to
 * Stopped.
 */
using UnityEngine;
using System;
using TouchScript;
using TouchScript.Gestures;

public class PinchAndZoomBU : MonoBehaviour {

	private Camera mainCamera;
	private CameraController camControl;
	
	private Vector3 startCamPosition;
	private Vector3 finalCamPosition;
	private Vector3 currentCamPosition;
	
	public float maxZoomZ = 45;
	public float speed = 0.001f;
	private float startTime;
	private float journeyLength;
	
	private enum camState {Stopped, ZoomIn, ZoomOut};
	private camState currentState;

	private void Start() {
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		currentState = camState.Stopped;
	}
	
	private void FixedUpdate() {
		// Forces this object's scale to (100, 50, 1) on every physics step.
		transform.localScale = new Vector3(100f,50f,1f);
		
		if (currentState == camState.ZoomIn) {

			Debug.Log(string.Format("x: {0} y: {1}", finalCamPosition.x, finalCamPosition.y));
			
			// fraction = elapsed * speed / journeyLength; with speed 0.001 and a 10-unit journey
			// it reaches 1 only after 10000 s, and Lerp holds the end point after that.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			mainCamera.transform.position = Vector3.Lerp(startCamPosition, finalCamPosition, fracJourney);
			// The zoom-out start is set to the target at once, so a later zoom-out lerps from the
			// target rather than from wherever the camera actually got to.
			currentCamPosition = finalCamPosition;
		}
		else if(currentState == camState.ZoomOut) {
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			mainCamera.transform.position = Vector3.Lerp(currentCamPosition, startCamPosition, fracJourney);
		}
	}
	
	private void OnEnable()
	{
		GetComponent<ScaleGesture>().StateChanged += onScaleStateChanged;
	}
	
	private void OnDisable()
	{
		GetComponent<ScaleGesture>().StateChanged -= onScaleStateChanged;
	}
	
	private void onScaleStateChanged(object sender, GestureStateChangeEventArgs e)
	{
		var gesture = sender as ScaleGesture;
		var state = e.State;
		switch(state) {
		case Gesture.GestureState.Began:
	    finalCamPosition = startCamPosition;
        finalCamPosition = new Vector3(gesture.WorldTransformCenter.x, gesture.WorldTransformCenter.y, maxZoomZ);

		// The choice uses only the first reported scale: above 1 zooms in, below 1 zooms out, and
		// a magnitude of 0.05 or less, or exactly 1, leaves the current motion running.
		if(Math.Abs(gesture.LocalDeltaScale) > 0.05) {
			if(gesture.LocalDeltaScale > 1.0f) {
				// Only a zoom-in records a start position, so before any zoom-in a zoom-out heads
				// toward the zero vector.
				startCamPosition = mainCamera.transform.position;
				startTime = Time.time;
				currentState = camState.ZoomIn;
				journeyLength = Vector3.Distance(startCamPosition, finalCamPosition);
			}
			//camera Zoomed out
			else if(gesture.LocalDeltaScale < 1.0f) {
				startTime = Time.time;
				currentState = camState.ZoomOut;
				journeyLength = Vector3.Distance(currentCamPosition, startCamPosition);
			}
		}
			break;
		}
	}
}
