/*
 * Rotates a door about a configurable normalized axis when tapped or when a pan completes, and
 * flips isOpen each time a swing finishes. BeginDoorAnimation sets the direction and resets the
 * accumulated angle. FixedUpdate then steps the door each tick and disables the door's box
 * collider while it moves. The pivot offset is applied to this component's own object rather than
 * to the door: it is added before each step and removed after.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DoorActionAxis : MonoBehaviour {

	public enum Pivot {
		Left,
		Right,
		Top,
		Bottom
	}
	public GameObject door;
	public Vector3 axis = new Vector3();
	public Pivot pivotPoint;

	[HideInInspector] public bool isOpen = false;
	protected float rotation;
	protected Vector3 pivot;
	protected float curRotation;
	public float rotationTarget = 180;
	[HideInInspector] public bool moving;

	public bool usePivot = true;
	public float animationTime = 1.0f;
	
	virtual protected void Awake ()
	{
		axis.Normalize();

		// curRotation holds the configured magnitude, and rotationTarget is later overwritten with
		// plus or minus this value.
		curRotation = rotationTarget;
		door.GetComponent<BoxCollider> ().enabled = true;
		// Each pivot is half the door's rendered height or width toward the chosen edge. Left
		// falls through to the final branch, which uses positive x.
		if (usePivot) {
			if (pivotPoint == Pivot.Bottom) {
				pivot = new Vector3(0, -(door.GetComponent<Renderer>().bounds.size.y / 2), 0);
			}
			else if (pivotPoint == Pivot.Top) {
				pivot = new Vector3(0, door.GetComponent<Renderer>().bounds.size.y / 2, 0);
			}
			else if (pivotPoint == Pivot.Right) {
				pivot = new Vector3(-(door.GetComponent<Renderer>().bounds.size.x / 2), 0, 0);
			}
			else {
				pivot = new Vector3(door.GetComponent<Renderer>().bounds.size.x / 2, 0, 0);
			}
		}
	}
	
	virtual protected void FixedUpdate ()
	{
		if (moving) {
			door.GetComponent<BoxCollider>().enabled = false;

			if (usePivot) {
				gameObject.transform.position += gameObject.transform.rotation * pivot;
			}
			
			float amountToTurn = rotationTarget * Time.deltaTime / animationTime;
			if (Mathf.Abs(rotation) < Mathf.Abs(rotationTarget)) {
				door.transform.Rotate(axis * amountToTurn);

				rotation += amountToTurn;
			} else {
				moving = false;
				// Openness is toggled when the swing ends rather than being read from the door's
				// rotation.
				isOpen = !isOpen;
				door.GetComponent<BoxCollider> ().enabled = true;
			}
			
			if (usePivot) {
				gameObject.transform.position -= gameObject.transform.rotation * pivot;
			}
		}
	}

	virtual public void BeginDoorAnimation(object sender, System.EventArgs e) {
		moving = true;
		rotation = 0;

		if (!isOpen) {
			rotationTarget = curRotation;
		} else {
			rotationTarget = -curRotation;
		}
	}

	virtual protected void OnEnable()
	{
		// Both gesture components are optional here, so each subscription is guarded.
		if (GetComponent<TapGesture>() != null) {
			GetComponent<TapGesture>().Tapped += BeginDoorAnimation;
		}		
		if (GetComponent<PanGesture>() != null)
		{
			GetComponent<PanGesture>().PanCompleted += BeginDoorAnimation;
		}
	}
	
	virtual protected void OnDisable()
	{
		if (GetComponent<TapGesture>() != null) {
        	GetComponent<TapGesture>().Tapped -= BeginDoorAnimation;
		}		
		if (GetComponent<PanGesture>() != null)
		{
			GetComponent<PanGesture>().PanCompleted -= BeginDoorAnimation;
		}
	}
}
