/*
 * Tap target that zooms the camera into one area. Each tap flips zoomed, hides removeItem, writes
 * this area's position, field of view, size and delays into the controller's next level, and
 * starts the animation. It then toggles every listed action object. PinchAndZoom also reads
 * moveCameraTo, newFOV and newSize from these components to pick a pinch target.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Events;

public class CameraZoom : MonoBehaviour {
	
	public GameObject removeItem;
	
	public TapMagnifiers plusButton;
	public ActionBar actionBar;
	
	public ActionObjectOnCloseUp[] actionObjects;
	
	public Vector3 moveCameraTo;
	public float newFOV;
	public float newSize;
	
	public float delayTime = 1.0f;
	public float delayTimeOut = 1.0f;
	protected bool zoomed;
	
	protected CameraController _cameraControlScript;
	
	protected virtual void Start()
	{
		_cameraControlScript = Camera.main.GetComponent<CameraController>();
		
		if(actionBar != null)
			actionBar.ShowActionObjects(false);
	}
	
	protected virtual void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += cameraHandler;
	}
	
	private void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -= cameraHandler;
	}
	
	protected virtual void cameraHandler(object sender, EventArgs e)
	{
		HandleCamera();
	}

	protected virtual void HandleCamera() {
		zoomed = !zoomed;
		plusButton.Reset(false);
		
		if(removeItem != null)
			removeItem.GetComponent<Renderer>().enabled = false;

		// Incrementing first makes the setters below write into the new level's slot; at the top
		// level the index stays put and that slot is overwritten.
		_cameraControlScript.IncrementIndex();
		_cameraControlScript.SetCameraPosition(moveCameraTo);
		_cameraControlScript.SetFieldOfView(newFOV);
		// Both setters run, and this one sets the orthographic flag last, so the controller always
		// ends up in orthographic mode after a tap.
		_cameraControlScript.SetOrthographicSize(newSize);
		_cameraControlScript.SetDelayTime(delayTime);
		_cameraControlScript.SetDelayTimeOut(delayTimeOut);
		_cameraControlScript.SetActionPanel(actionBar);

		_cameraControlScript.BeginCameraAnimation();
		
		if(actionObjects != null)
		{
			for(int i = 0; i < actionObjects.Length; i++) 
			{
				if(actionObjects[i] != null)
					actionObjects[i].ToggleActionObjects(zoomed);
			}
		}
	}
	
	public bool isZoomed() {
		return zoomed;
	}

	public void setZoom(bool zoom) {
		zoomed = zoom;
	}
}
