/*
 * Tappable button that steps the camera back one level. A tap decrements the controller's index,
 * starts the animation, hides the button, toggles enableWhenUnzoom's renderer and shows removeItem
 * again. The button starts hidden, so another script must call EnableButton(true) to bring it
 * back.
 */
using UnityEngine;
using System;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Hit;
using TouchScript.Events;

public class ReturnButton : MonoBehaviour {
	private Camera mainCamera;
	public CameraController cameraControlScript;
	
	public GameObject enableWhenUnzoom;
	public GameObject removeItem;
	
	protected virtual void Start() {
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		// Overwrites any inspector value with the controller found on the object named "Main
		// Camera".
		cameraControlScript = mainCamera.GetComponent<CameraController>();
		
		EnableButton(false);
	}

	protected virtual void OnEnable() {
		GetComponent<TapGesture>().Tapped += cameraHandler;
	}

	private void OnDisable() {
		GetComponent<TapGesture>().Tapped -= cameraHandler;
	}
	
	protected virtual void cameraHandler(object sender, EventArgs e) {
		print (" Decrementing index ");
		cameraControlScript.DecrementIndex();
		cameraControlScript.BeginCameraAnimation();
		EnableButton(false);
		
		// The cast is true while the object exists, and the renderer is flipped rather than set,
		// so two returns restore its earlier state.
		if((bool)enableWhenUnzoom)
			enableWhenUnzoom.GetComponent<Renderer>().enabled = !enableWhenUnzoom.GetComponent<Renderer>().enabled;
		
		if(removeItem != null)
			removeItem.GetComponent<Renderer>().enabled =true;
	}
	
	public virtual void EnableButton(bool enable) {
		// Renderer and collider are switched together so the button is shown and hidden as a
		// whole.
		GetComponent<Renderer>().enabled = enable;
		GetComponent<Collider>().enabled = enable;
	}
}
