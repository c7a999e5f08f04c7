/*
 * A dish is dragged with a pan gesture. At drag start, the snap target's collider is enabled only
 * if the dishwasher door is open. On release, a dish whose bounds overlap the target takes the
 * clean dish's pose and lets the door start washing; otherwise it goes back to its start pose. The
 * door later calls CleanDishes, which hides snapped dishes and shows their clean copies. Reset
 * undoes this and resets the door's wash state.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DishesSnapToObject: ResetObject {

	public GameObject objectToSnapTo;
	public GameObject cleanDish;
	public DishwasherDoor door;

	public bool isObjectSnapped;
	public bool isClean;

	protected Vector3 originalPosition;
	protected Quaternion originalRotation;

	// Use this for initialization
	protected virtual void Start () {
		originalPosition = transform.position;
		originalRotation = transform.rotation; 
		// The target collider starts disabled; startHandler turns it on only while the door is
		// open.
		objectToSnapTo.GetComponent<Collider> ().enabled = false;
		cleanDish.GetComponent<Renderer> ().enabled = false;
	}
	
	protected virtual void OnEnable() {
		GetComponent<PanGesture>().PanStarted += startHandler;
		GetComponent<PanGesture>().PanCompleted += releasedHandler;
	}

	protected virtual void OnDisable() {
		GetComponent<PanGesture> ().PanStarted -= startHandler;
		GetComponent<PanGesture> ().PanCompleted -= releasedHandler;
	}


	protected virtual void startHandler(object sender, System.EventArgs e)
	{
		if (door.isOpen) {
			objectToSnapTo.GetComponent<Collider> ().enabled = true;
		}
		isObjectSnapped = false;
	}

	protected virtual void releasedHandler(object sender, System.EventArgs e)
	{
		ObjectReleased ();
	}

	public virtual void ObjectReleased() {
		isObjectSnapped = false;
		bool collision = GetComponent<Collider>().bounds.Intersects(objectToSnapTo.GetComponent<Collider>().bounds);
		// Disabled after every release, so each new drag must enable it again through
		// startHandler.
		objectToSnapTo.GetComponent<Collider> ().enabled = false;
		if (collision) {
			transform.position = cleanDish.transform.position;
			transform.rotation = cleanDish.transform.rotation;
			isObjectSnapped = true;
			// Makes DishwasherDoor.Update start a wash cycle once the door is closed.
			door.canStartWashing = true;
		} else {
			ReturnToHome ();
		}
	}

	public virtual void ReturnToHome() {
		transform.position = originalPosition;
		transform.rotation = originalRotation;
		isObjectSnapped = false;
	}

	public void CleanDishes() {
		// isClean stays set after a wash, so a cleaned dish stays hidden on later washes until
		// Reset clears it.
		if (isObjectSnapped) {
			isClean = true;
		}

		if (isClean) {
			ReturnToHome ();
			GetComponent<Renderer>().enabled = false;
			cleanDish.GetComponent<Renderer> ().enabled = true;
		}
	}

	public override void Reset()
	{	
		ReturnToHome ();

		isClean = false;
		GetComponent<Renderer>().enabled = true;
		cleanDish.GetComponent<Renderer> ().enabled = false;
		door.ResetAnimation ();
	}

}
