/*
 * Raises static events that remove or add the zoom button as the main camera's CameraController
 * moves. Leaving index zero raises RemoveZoomButton, and returning to index zero raises
 * AddZoomButton. Update polls the controller every frame. The two flags let each event fire once
 * per movement and reset when the camera stops.
 */
using UnityEngine;

public class ZoomButtonSwapperManager : MonoBehaviour {

	public delegate void SwapZoomButtons();

	public static event SwapZoomButtons RemoveZoomButton;
	public static event SwapZoomButtons AddZoomButton;

	CameraController _camControl;
	bool _firstTimeZoom = true;
	bool _firstTimeUnzoom = true;

	// Use this for initialization
	void Start () {
		_camControl = Camera.main.GetComponent<CameraController> ();
	}
	
	// Update is called once per frame
	void Update () {

		// Only one event fires per movement, because firing one event re-arms only the other.
		if (_camControl.GetCurrentIndex () > 0 && _camControl.isCameraMoving && _firstTimeZoom) {
			RemoveZoomButton ();
			_firstTimeZoom = false;
			_firstTimeUnzoom = true;
		} else if (_camControl.GetCurrentIndex () == 0&& _camControl.isCameraMoving && _firstTimeUnzoom) {
			AddZoomButton();
			_firstTimeUnzoom = false;
			_firstTimeZoom = true;
		}else if(!_camControl.isCameraMoving){
			_firstTimeZoom = true;
			_firstTimeUnzoom = true;
		}
	}
}
