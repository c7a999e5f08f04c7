/*
 * Keeps a small table of per-level camera targets (position, field of view or orthographic size,
 * delays) and animates the main camera between them. Other scripts first move the level with
 * IncrementIndex or DecrementIndex, then fill the current slot through the setters, then call
 * BeginCameraAnimation. That call starts an iTween move of the position and arms a delay timer.
 * LateUpdate waits out the delay, then eases the field of view or orthographic size every frame.
 * The direction of the last level change (zoomingIn) picks the zoom-in or zoom-out delay, and in
 * orthographic mode it picks whether the size eases toward the slot's target or back to the
 * starting size.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	/// <summary>
	/// One zoom level's target; slot 0 is filled from the camera's own state in Start, the higher
	/// slots by callers before each zoom-in.
	/// </summary>
	private struct CameraData {
		public Vector3 position;
		public float FOV;
		public float size;
		public float speed;
		public float delayTime;
		public float delayTimeOut;
	}
	
	private Camera mainCamera;
	public bool isOrthographic;
	public bool isCameraMoving;
	private Vector3 moveCameraTo;
	
	private CameraData[] cameraPositions;
	/// <summary>
	/// Number of slots, so indices run 0 to 2 and IncrementIndex stops at 2.
	/// </summary>
	private int MAX_ZOOM = 3;
	private int currentCameraIndex;
	private Vector3 newCameraPosition;
	
	private float newFOV;
	private float newSize;
	/// <summary>
	/// Orthographic size captured in Start; the zoom-out ease returns to this value rather than to
	/// any slot's size.
	/// </summary>
	private float originalSize;
	
	/// <summary>
	/// Each holds the Time.time at which an animation was requested, or 0 when no start is pending.
	/// </summary>
	private float delayTimer;
	private float delayTimerOut;
	private float delayTime;
	private float delayTimeOut;
	private bool startCameraAnim;
	private float smooth = 5f;
	
	private bool zoomingIn;
	
	private ActionBar actionPanel;
	
	protected virtual void Start()
	{
		mainCamera = Camera.main;
		cameraPositions = new CameraData[MAX_ZOOM];
		
		currentCameraIndex = 0;
		// Slot 0 records where the camera began, which GetCameraOrigin, IsCameraAtOrigin and
		// IsCameraZoomedOut compare against.
		cameraPositions[currentCameraIndex].position = mainCamera.transform.position;
		cameraPositions[currentCameraIndex].speed = 1;
		cameraPositions[currentCameraIndex].delayTime = 0.5f;
		
		if(!isOrthographic)
			cameraPositions[currentCameraIndex].FOV = mainCamera.fieldOfView;
		else {
			originalSize = mainCamera.orthographicSize;
			cameraPositions[currentCameraIndex].size = mainCamera.orthographicSize;
		}
	}

	public void SetCameraPosition(Vector3 position) {
		cameraPositions[currentCameraIndex].position = position;
		moveCameraTo = position;
		// Setting a position also raises the slot's speed to at least 1.
		if(cameraPositions[currentCameraIndex].speed < 1)
			cameraPositions[currentCameraIndex].speed = 1;
	}

	public void SetActionPanel(ActionBar action) {
		actionPanel = action;
	}

	public void SetFieldOfView(float FOV) {
		isOrthographic = false;
		cameraPositions[currentCameraIndex].FOV = FOV;
	}
	
	public void SetOrthographicSize(float size) {
		isOrthographic = true;
		cameraPositions[currentCameraIndex].size = size;
	}

	public void SetSpeed(float s) {
		cameraPositions[currentCameraIndex].speed = s;
	}

	public void SetDelayTimeOut(float d) {
		cameraPositions[currentCameraIndex].delayTimeOut = d;
	}

	public void SetDelayTime(float d) {
		cameraPositions[currentCameraIndex].delayTime = d;
	}

	protected virtual void LateUpdate()
	{
		if(delayTimer >0f)
		{
			var gap = Time.time - delayTimer;	
			// The ease starts only on a frame whose elapsed time falls strictly between the delay
			// and the delay plus 0.5 s; with delayTime 0.5 it starts on the first frame between
			// 0.5 and 1.0 s after the request, and if no frame lands in that window the timer
			// stays armed.
			if(gap > delayTime && gap < delayTime + 0.5f) 
			{
				startCameraAnim = true;
				delayTimer = 0f;
			}
		}
		
		if(delayTimerOut >0f)
		{
			var gap = Time.time - delayTimerOut;
			if(gap > delayTimeOut && gap < delayTimeOut + 0.5f) 
			{
				startCameraAnim = true;
				delayTimerOut = 0f;
			}
		}
		
		if(startCameraAnim) 
		{
			// Each frame covers a Time.deltaTime * 5 share of the remaining gap (about 8% at 60
			// fps), so the value approaches the target without a set end, and the ease keeps
			// running until the next BeginCameraAnimation clears startCameraAnim.
			if(!isOrthographic)
				mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, newFOV, Time.deltaTime * smooth);
			else {
				if(zoomingIn)
					mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, newSize, Time.deltaTime * smooth);
				else
					mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, originalSize, Time.deltaTime * smooth);
			}
		}
	}
	
	public void BeginCameraAnimation() 
	{
		delayTime = cameraPositions[currentCameraIndex].delayTime;
		moveCameraTo = cameraPositions[currentCameraIndex].position;
		// Stops the previous ease until the new delay has elapsed.
		startCameraAnim = false;	
		
		if(zoomingIn)
			delayTimer = Time.time;
		else {
			// Zooming out reads the out-delay from the slot just left (one above the current one),
			// so the current index must be below MAX_ZOOM - 1 here.
			delayTimeOut = cameraPositions[currentCameraIndex + 1].delayTimeOut;
			delayTimerOut = Time.time;
		}
		
		// Only one of the two targets is refreshed, chosen by the mode flag as it stands at this
		// call.
		if(!isOrthographic)
			 newFOV = cameraPositions[currentCameraIndex].FOV;
		else
			newSize = cameraPositions[currentCameraIndex].size;
		
		isCameraMoving = true;
		// The move always takes 5 s, and iTween sends its callbacks by name to the camera object,
		// so this component must sit on the main camera for them to arrive.
		iTween.MoveTo(mainCamera.gameObject, iTween.Hash("position", moveCameraTo, "time", 5f, 
			"oncomplete", "CameraMovementBoolReset", "onupdate", "CameraUpdate"));
	}

	private void CameraUpdate() {
		if(actionPanel != null) {
			if(zoomingIn) {
				float dist = Vector3.Distance(mainCamera.gameObject.transform.position, moveCameraTo);
				
				// While zooming in, the panel is placed and shown on every update once the camera
				// is within 0.9 units of the target, not just once.
				if(dist < 0.9) {
					actionPanel.PlaceActionPanel();
					actionPanel.ShowActionObjects(true);
				}
			}
		}
	}

	private void CameraMovementBoolReset() {
		isCameraMoving = false;
		
		if(actionPanel != null)
			actionPanel.actionPanelSetup = false;
	}
	
	public void DecrementIndex() {
		if(currentCameraIndex > 0) {
			currentCameraIndex--;
			zoomingIn = false;
		}			
	}

	public void IncrementIndex() {
		if(currentCameraIndex < MAX_ZOOM - 1) {
			currentCameraIndex++;
			zoomingIn = true;
		}
	}

	public Vector3 GetCurrentVector() {
		return cameraPositions[currentCameraIndex].position;
	}

	public float GetCurrentFOV() {
		return cameraPositions[currentCameraIndex].FOV;
	}

	public float GetCurrentSize() {
		return cameraPositions[currentCameraIndex].size;
	}

	public int GetCurrentIndex() {
		return currentCameraIndex;
	}

	/// <summary>
	/// The value goes to FOV or to size depending on the current mode, so newFOV holds a size in
	/// orthographic mode.
	/// </summary>
	public void SetIndex(int indexToChange, float newFOV) {
		if(!isOrthographic)
			cameraPositions[indexToChange].FOV = newFOV;
		else
			cameraPositions[indexToChange].size = newFOV;
	}

	public bool IsCameraZoomedOut() {
		// Uses exact float equality on z alone, so it is true only once the camera sits exactly at
		// the origin's depth, for example after a zoom-out move has finished.
		return mainCamera.transform.position.z == cameraPositions[0].position.z;
	}

	public bool IsCameraAtOrigin() {
		return mainCamera.transform.position == cameraPositions[0].position;
	}

	public Vector3 GetCameraOrigin() {
		return cameraPositions[0].position;
	}


}
