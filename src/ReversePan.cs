/*
 * Lets a pan with exactly fingerTouches fingers slide the main camera a limited distance along one
 * axis, opposite to the finger movement, and springs it back to its start when the pan ends. The
 * axis is chosen from the first movement of each pan. totalMovement tracks how far the camera has
 * gone along that axis and is clamped to ±maxSlideAmount. Start also sets the same movement
 * threshold on every pan gesture on this object and its children.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;



public class ReversePan : MonoBehaviour  {
    public GameObject mainCamera;
    private Vector3 cameraOrigin;
    public float maxSlideAmount = 2f;
	public Component[] panGestures;
	private bool moveX;
	private bool moveLeft;
	private bool moveDown;
	private float totalMovement;
	private float remainingMovement;
	private SimplePanGesture scaleGest;
	public int fingerTouches = 3;
	const float PAN_TOLERANCE = 0.6F;
	float delta;

	// Use this for initialization
	void Start () {
		scaleGest = GetComponent<SimplePanGesture>();
		// The spring-back target is the camera position at startup; moving the camera elsewhere
		// later doesn't change it.
		cameraOrigin = mainCamera.transform.position;
		panGestures = GetComponentsInChildren<SimplePanGesture>();
		AddFriendlyGesture(scaleGest);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 /// Registers delegates for the event handling.
    private void OnEnable()
    {
		GetComponent<SimplePanGesture>().StateChanged += onPanStateChanged;
    }

    /// Unregisters delegates for the event handling.
    private void OnDisable()
    {
		GetComponent<SimplePanGesture>().StateChanged -= onPanStateChanged;
    }

    void onPanStateChanged(object sender, GestureStateChangeEventArgs e) {
			SimplePanGesture gesture = (SimplePanGesture) sender;
			switch (e.State) {
			case Gesture.GestureState.Began:
				//reset remaining and total movement when the pan begins
				remainingMovement = maxSlideAmount;
				totalMovement = 0;
				// Locks the pan to the axis with the larger first delta; for example, (0.3, -0.1)
				// picks X.
				if (Mathf.Abs(gesture.LocalDeltaPosition.x) > Mathf.Abs(gesture.LocalDeltaPosition.y)) {
					moveX = true;
					if (gesture.LocalDeltaPosition.x > 0)
						moveLeft = false;
					else
						moveLeft = true;
				}
				else {
					moveX = false;
					if (gesture.LocalDeltaPosition.y > 0)
						moveDown = false;
					else
						moveDown = true;
				}
			break;
			case Gesture.GestureState.Changed:
				//translate camera and update total movement
				float targetX = cameraOrigin.x;
				float targetY = cameraOrigin.y;
				if (remainingMovement > 0 && gesture.ActiveTouches.Count == fingerTouches) {
					if (moveX) {
						var tot = gesture.LocalDeltaPosition.x + totalMovement;
						// Clamps the running total: with maxSlideAmount 2, totalMovement 1.5 and a
						// delta of 0.8, tot is 2.3, so the camera moves only the remaining 0.5 and
						// the total becomes 2; the negative branch mirrors this.
						if (tot > maxSlideAmount || tot < -maxSlideAmount) { // if it's greater than max allowable, set to max allowable
							if (tot > 0) {
								targetX = mainCamera.transform.position.x - (maxSlideAmount - totalMovement);
								totalMovement = maxSlideAmount;
							}
							else {
								targetX = mainCamera.transform.position.x - (-maxSlideAmount - totalMovement);
								totalMovement = -maxSlideAmount;
							}
						}
						else {
							// Subtracting the delta moves the camera the opposite way to the
							// fingers.
							targetX = mainCamera.transform.position.x - gesture.LocalDeltaPosition.x;
							totalMovement += gesture.LocalDeltaPosition.x;
						}
					}
					else if (!moveX) {
						var tot = gesture.LocalDeltaPosition.y + totalMovement;
						if (tot > maxSlideAmount || tot < -maxSlideAmount) {
							if (tot > 0) {
								targetY = mainCamera.transform.position.y - (maxSlideAmount - totalMovement);
								totalMovement = maxSlideAmount;
							}
							else {
								targetY = mainCamera.transform.position.y - (-maxSlideAmount - totalMovement);
								totalMovement = -maxSlideAmount;
							}
						}
						else {
							targetY = mainCamera.transform.position.y - gesture.LocalDeltaPosition.y;
							totalMovement += gesture.LocalDeltaPosition.y;
						}
					}
				}
				else {
					// With a different finger count the camera holds its current X and Y, and only
					// Z still follows the delta.
					targetX = mainCamera.transform.position.x;
					targetY = mainCamera.transform.position.y;
				}
				float targetZ = mainCamera.transform.position.z + gesture.LocalDeltaPosition.z;
				mainCamera.transform.position = new Vector3(targetX, targetY, targetZ);
			break;
			case Gesture.GestureState.Ended:
				//move back to center
				iTween.MoveTo(mainCamera, iTween.Hash("position", cameraOrigin, "easeType", "easeOutBounce", "time", 0.5f));
			break;
			}
	}
	private void AddFriendlyGesture(Gesture gesture)
    {
        foreach (var g in panGestures)
        {
			var ges = (SimplePanGesture) g;
			// panGestures includes the gesture on this object as well as those on its children,
			// since GetComponentsInChildren includes the object itself.
			ges.MovementThreshold = PAN_TOLERANCE;
	    }
	}
}
