/*
 * On tap, steps the camera controller's index back and starts its animation. It also hides the
 * listed action bars and action objects, shows enableObject's renderer and clears
 * enableGameObject.isEnabled. After one second a coroutine resets the minus button. GetZoomState
 * reports true only during that window. Handlers are virtual so subclasses can extend them.
 */
using UnityEngine;
using System.Collections;
using System;
using TouchScript.Gestures;

public class BackButton : MonoBehaviour {
	public TapMagnifiers minusButton;
	public ActionBar[] actionBars;
	public ActionObjectOnCloseUp[] actionObjects;
	public GameObject enableObject;
	public EnableGameObject enableGameObject;
	private Camera _mainCamera;
	private CameraController _cameraControlScript;
	private bool unZoom;
	
	protected virtual void OnEnable(){
		GetComponent<TapGesture>().Tapped += cameraHandler;
	}
	
	private void OnDisable(){
		GetComponent<TapGesture>().Tapped -= cameraHandler;
	}
	
	protected virtual void Start () {
		_mainCamera = Camera.main;
		_cameraControlScript = _mainCamera.GetComponent<CameraController>();
	}
	
	protected virtual void cameraHandler(object sender, EventArgs e){
		_cameraControlScript.DecrementIndex();
		unZoom = true;
		_cameraControlScript.BeginCameraAnimation();
		StartCoroutine(ChangeButton(1.0f));

		for(int i = 0; i < actionBars.Length; i++){
			actionBars[i].ShowActionObjects(false);
		}
		for(int i = 0; i < actionObjects.Length; i++){
			actionObjects[i].ToggleActionObjects(false);
		}
		// Both extra targets are optional and skipped when unassigned.
		if(enableObject != null){
			enableObject.GetComponent<Renderer>().enabled = true;
		}
		if(enableGameObject != null){
			enableGameObject.isEnabled = false;
		}
	}
	
	IEnumerator ChangeButton(float waitTime) {
     yield return new WaitForSeconds(waitTime);
	 minusButton.Reset(true);
	 unZoom = false;
	 
	}
	
	public bool GetZoomState(){
		return unZoom;
	}
}
