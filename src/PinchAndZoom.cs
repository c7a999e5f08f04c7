/*
 * Turns pinch gestures into stepwise camera zooms through CameraController. A scale gesture's
 * per-change deltas are summed from Began. When one change is large enough and the sum passes a
 * threshold, a zoom-in goes to the CameraZoom area nearest the pinch centre, or a zoom-out steps
 * back a level, and either way the animation starts. Pan gestures are turned off during a pinch
 * and back on when it ends. Update allows scaling only from level minZoom upward.
 */
using UnityEngine;
using System;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using GlobalsExtensions;

public class PinchAndZoom : MonoBehaviour {
	/// <summary>
	/// Sets the minimum size of a single scale change and the accumulated amount needed to zoom in.
	/// </summary>
	private const float _SENSITIVITY = 0.4f;
	private const float PAN_TOLERANCE = 0.6f;

	private enum camState {Stopped, ZoomIn, ZoomOut};

	public CameraZoom[] glowTouchAreas;
	public int minZoom = 1;
	public int zoomLevels = 2;
	public HomeData hData;
	public GameObject background;
	public SliderBar slider;
	public MagnifyingGlassHandler magHandler;
	public Component[] panGestures;

	private bool allowGesture = true;

	private Camera mainCamera;
	private CameraController cameraControlScript;

	private Vector3 moveCameraTo;
	private float newFOV;
	private float newSize;

	private Vector3 originalPosition;

	private Vector2 pinchCamPosition;
	
	private camState currentState;

	private ScaleGesture scaleGest;
	private float deltaAccumulator;

	private void Start() {
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		cameraControlScript = mainCamera.GetOrAddComponent<CameraController>();
		scaleGest = GetComponent< ScaleGesture>();
		
		currentState = camState.Stopped;

		if(background != null)
			background.GetComponent<Renderer>().enabled = false;

		// Replaces whatever was assigned in the inspector with the child pan gestures; this must
		// run before the threshold setup below.
		panGestures = GetComponentsInChildren<SimplePanGesture>();

		// Gives every collected pan gesture a movement threshold of PAN_TOLERANCE.
		AddFriendlyGesture(scaleGest);
	}

	private void Update() {
		//disable scaling when swipping through locations
		if(cameraControlScript.GetCurrentIndex() >= minZoom) {
			scaleGest.enabled = true;
		}
		else
			scaleGest.enabled = false;
	}
	
	private void StartZoom() {
		// When a slider is set, magHandler must be set too, because the slider is moved back to
		// its origin before each step.
		if(slider != null)
			slider.transform.position = magHandler.GetSliderOrigin();

		if(currentState == camState.ZoomIn) {
			// Zoom-in increments first so the new target lands in the new slot; zoom-out only
			// decrements and replays that lower slot's stored values.
			cameraControlScript.IncrementIndex();
			cameraControlScript.SetCameraPosition(moveCameraTo);
			cameraControlScript.SetFieldOfView(newFOV);
			cameraControlScript.SetOrthographicSize(newSize);
			cameraControlScript.SetOrthographicSize(newSize);
		}
		else if(currentState == camState.ZoomOut) {
			cameraControlScript.DecrementIndex();
		}

		cameraControlScript.BeginCameraAnimation();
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

		switch(e.State) {
			case Gesture.GestureState.Began:
				//initialize each pinch gesture can process many pinch the increment of zoom will depend on the number of pinch
				deltaAccumulator = 0;
				break;
			case Gesture.GestureState.Changed:
				// Spreading the fingers gives a scale above 1 and a negative term: one change of
				// 1.5 adds -0.5, below -0.4, so a zoom-in follows, while one change of 0.4 adds
				// 0.6, above 0.5, so a zoom-out follows.
				deltaAccumulator += (1 - gesture.LocalDeltaScale);
				Debug.Log(string.Format("Total delta: {0}", deltaAccumulator));
			
				ChangePans(false);
							
				if(Math.Abs(gesture.LocalDeltaScale) > _SENSITIVITY) {
					if(allowGesture) {

						// The sum is not reset after a zoom, so later large changes in the same
						// pinch can step again until the level limits stop them.
						pinchCamPosition = new Vector2(gesture.WorldTransformCenter.x,gesture.WorldTransformCenter.y);
						
						//camera Zoom IN  limitation change here
						if(deltaAccumulator < -_SENSITIVITY && cameraControlScript.GetCurrentIndex() < zoomLevels) 
						{
							if(background != null)
								background.GetComponent<Renderer>().enabled = true;
							
							// Zoom-in is allowed only while the level is below zoomLevels, so with
							// the default of 2 it reaches level 2 at most.
							currentState = camState.ZoomIn;
							// Fills newFOV and newSize from the chosen area along with its
							// position.
							moveCameraTo = GetClosestZoomArea(pinchCamPosition, out newFOV, out newSize);

							StartZoom();
						}
						//camera zoom OUT here
						else if(deltaAccumulator > 0.5 && cameraControlScript.GetCurrentIndex() > minZoom) {
							currentState = camState.ZoomOut;
							StartZoom();
						}
					}
				}
			
				break;
			case Gesture.GestureState.Ended:
				ChangePans(true);
				break;
		}
	}

	private Vector3 GetClosestZoomArea(Vector2 pinchedPosition, out float fov, out float orthoSize) {
		// The last area is the fallback when no area is nearer than 100000 units, and an empty
		// list would make this index -1; distance uses only x and y.
		int closestIndex = glowTouchAreas.Length - 1;
		float closestDist = 100000;

		for(int i = 0; i < glowTouchAreas.Length; i++) {
			float dist = Vector2.Distance(new Vector2(glowTouchAreas[i].moveCameraTo.x,glowTouchAreas[i].moveCameraTo.y), new Vector2(pinchedPosition.x, pinchedPosition.y));

			if(dist < closestDist) {
				closestDist = dist;
				closestIndex = i;
			}
		}

		fov = glowTouchAreas[closestIndex].newFOV;
		orthoSize = glowTouchAreas[closestIndex].newSize;
		return glowTouchAreas[closestIndex].moveCameraTo;
	}

	private void ChangePans(bool enableBool) {
		foreach(SimplePanGesture s in panGestures) {
			s.enabled = enableBool;
		}
	}

	private void AddFriendlyGesture(Gesture gesture) {
		foreach (SimplePanGesture p in panGestures) {
			p.MovementThreshold = PAN_TOLERANCE;
		}
	}
}
