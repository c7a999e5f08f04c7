/*
 * Swings a door about its vertical axis when it is tapped or when a pan completes.
 * BeginDoorAnimation arms the animation and picks the turn direction from isOpen. FixedUpdate then
 * rotates the door a slice per tick until the accumulated angle reaches the target, with the box
 * collider disabled while it turns. With usePivot set, each tick shifts the door by its rotated
 * pivot offset before turning and shifts it back after, so it turns about an edge instead of its
 * centre.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DoorAction : MonoBehaviour {

	public GameObject door;
	public bool isOpen = false;
	public bool pivotOnRight = true;
	public bool usePivot = true;

	protected float rotation;
	protected Vector3 pivot;
	protected int curRotation;
	public int rotationTarget = 180;
	public bool initialized;
	public float animationTime = 1.0f;
	public GameObject doorLight;
			
	/// <summary>
	/// With pivotOnRight the offset is half the door's rendered width along negative x; otherwise
	/// it is the same amount along positive x.
	/// </summary>
	protected virtual void Awake ()
	{
		if (pivotOnRight) {
			pivot = new Vector3(-(door.GetComponent<Renderer>().bounds.size.x / 2), 0, 0);
		}
		else {
			pivot = new Vector3(door.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
		}
		// curRotation keeps the configured angle, so OnDoorClick can flip rotationTarget's sign
		// without losing its size.
		curRotation = rotationTarget;

		GetComponent<BoxCollider>().enabled = true;
	}

	void OnDoorClick() {

		if (!isOpen) {
			rotationTarget = curRotation;
		}
		else {
			rotationTarget = -curRotation;
		}
	}

	virtual protected void FixedUpdate ()
	{
		if (initialized) {

			isOpen = true;
			GetComponent<BoxCollider>().enabled = false;

			if (usePivot) {
				door.transform.position += door.transform.rotation * pivot;
			}
			
			// The step is the target times the tick's share of animationTime. For example, 180 *
			// 0.02 / 1 = 3.6 degrees per tick, so a full swing takes about animationTime seconds.
			float amountToTurn = rotationTarget * Time.deltaTime / animationTime;
			if (Mathf.Abs(rotation) < Mathf.Abs(rotationTarget)) {
				door.transform.Rotate(0, amountToTurn, 0);
				rotation += amountToTurn;
			}
			else {
				initialized = false;
				GetComponent<BoxCollider>().enabled = true;
			}

			// isOpen is cleared when the rotation quaternion's y component is near zero, meaning
			// the door is back near its unrotated pose.
			if (Mathf.Abs(door.transform.rotation.y) < 0.1) {
				isOpen = false;
			}

			if (usePivot) {
				door.transform.position -= door.transform.rotation * pivot;
			}

			updateDoorLight(isOpen);
		}
	}

	virtual public void BeginDoorAnimation() {
		initialized = true;
		rotation = 0;
		OnDoorClick();
	}

	virtual protected void OnEnable()
	{
		GetComponent<TapGesture>().Tapped += doorHandler;
		if (GetComponent<PanGesture>() != null)
		{
			GetComponent<PanGesture>().PanCompleted += HandlePanned;
		}
	}
	
	virtual protected void OnDisable()
	{
        GetComponent<TapGesture>().Tapped -= doorHandler;
		if (GetComponent<PanGesture>() != null)
		{
			GetComponent<PanGesture>().PanCompleted -= HandlePanned;
		}
	}
	
	protected void doorHandler(object sender, System.EventArgs e)
	{
		BeginDoorAnimation();
	}

	protected void HandlePanned(object sender, System.EventArgs e)
	{
		BeginDoorAnimation();
	}

	virtual protected void updateDoorLight(bool doorOpen) {
		if (doorLight != null && doorLight.GetComponent<Renderer>() != null) {
			doorLight.GetComponent<Renderer>().enabled = doorOpen;
		}
	}
}
