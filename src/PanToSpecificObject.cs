/*
 * A drag-and-drop check. The target's collider is on only while this object is being panned. On
 * release, an overlap with a ready target triggers ObjectInteraction; otherwise the object
 * reappears at its start position. Subclasses override the virtual hooks.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class PanToSpecificObject : MonoBehaviour {

	public GameObject objectToInteractWith;
	protected Vector3 originalLocation;
	public bool isOverlapping;
	// Use this for initialization
	void Awake () {
		originalLocation = transform.position;
		// Kept off outside a pan, so the target only takes part in collisions while dragging.
		objectToInteractWith.GetComponent<Collider>().enabled= false;
	}
	
	void OnEnable(){
		GetComponent<PanGesture>().PanStarted += startHandler;
		GetComponent<PanGesture>().PanCompleted += releasedHandler;
	}
	
	void OnDisable(){
		GetComponent<PanGesture>().PanStarted -= startHandler;
		GetComponent<PanGesture>().PanCompleted -= releasedHandler;
	}
	
	void startHandler(object sender, System.EventArgs e){
		objectToInteractWith.GetComponent<Collider>().enabled = true;
	}
	
	void releasedHandler(object sender, System.EventArgs e){
		// Bounds are compared while the target collider is still enabled; it is turned off only
		// afterward.
		bool overlapping = this.gameObject.GetComponent<Collider>().bounds.Intersects(objectToInteractWith.GetComponent<Collider>().bounds);
		objectToInteractWith.GetComponent<Collider>().enabled = false;
		if(overlapping && IsObjectReady()){
			ObjectInteraction();
		}
		//make the sprite visible to prevent the sprite from disappearing when dropped right above the bubbling system
		else{
			GetComponent<Renderer>().enabled = true;
			transform.position = originalLocation;
		}
	}
	
	/// <summary>
	/// Hook for subclasses to block the interaction; by default, any overlap counts.
	/// </summary>
	protected virtual bool IsObjectReady(){
		return true;
	}
	protected virtual void ObjectInteraction(){
		GetComponent<Renderer>().enabled = false;
		isOverlapping = true;
	}
	/// <summary>
	/// Not called here; subclasses use it to undo ObjectInteraction.
	/// </summary>
	protected virtual void ResetPan(){
		GetComponent<Renderer>().enabled = true;
		transform.position = originalLocation;
		isOverlapping = false;
	}
}
