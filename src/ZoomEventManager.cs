/*
 * Polls the plus button's press state and the main camera's zoom every frame. OnZoomClicked fires
 * once when the plus button is held or the camera is not zoomed out. OnZoomOutClicked fires on
 * every frame that the camera is zoomed out and plus is not pressed, and that branch also re-arms
 * the first event.
 */
using UnityEngine;

public class ZoomEventManager : MonoBehaviour {

	public delegate void ClickZoomButton();
	public static event ClickZoomButton OnZoomClicked;
	public static event ClickZoomButton OnZoomOutClicked;
	TapMagnifiers _plusButton;
	TapMagnifiers _minusButton;
	CameraController _camControl;
	private bool _firstTime = true;

	// Use this for initialization
	void Start () {
		// The buttons are found by name only once, so objects named exactly plus_button and
		// minus_button must exist when Start runs.
		_plusButton = GameObject.Find ("plus_button").GetComponent<TapMagnifiers> ();
		_minusButton = GameObject.Find ("minus_button").GetComponent<TapMagnifiers> ();
		_camControl = Camera.main.GetComponent<CameraController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (_plusButton.GetPressStatus() || !_camControl.IsCameraZoomedOut()) {
			if (_firstTime) {
				OnZoomClicked ();
				_firstTime = false;
			}
		} else if (!_plusButton.GetPressStatus() && _camControl.IsCameraZoomedOut()) {
			OnZoomOutClicked();
			_firstTime = true;
				
		}
	}
}
