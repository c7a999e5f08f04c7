/*
 * Keeps this object's height inside a boundary box's vertical range, but only while its x lies
 * strictly between the box's left and right edges. Start caches the box's world bounds and the
 * starting y. FixedUpdate then resets y to the floor, the ceiling or the cached start height.
 */
using UnityEngine;

public class ConstrainHeightInHorzRange : MonoBehaviour {

	//GameObjects that shows the "canvas"
	public GameObject boundaryObject;

	public bool constrainMaxHeight = false;
	public bool constrainMinHeight = false;
	public bool snapBackToOrigPos = false;

	BoxCollider boundaryCollider;

	float maxHeight;
	float minHeight;

	float leftBoundary;
	float rightBoundary;

	float origY;

	// Use this for initialization
	void Start () {
		// origY is the height restored instead of the floor or ceiling when snapBackToOrigPos is
		// set.
		origY = transform.position.y;

		if(boundaryObject != null){
		boundaryCollider = boundaryObject.GetComponent<BoxCollider> ();

			if(boundaryCollider != null){
				// Bounds are read once here, so moving the boundary later changes nothing; without
				// a BoxCollider all limits stay 0.
				leftBoundary = boundaryCollider.bounds.min.x;
				rightBoundary = boundaryCollider.bounds.max.x;

				maxHeight = boundaryCollider.bounds.max.y;
				minHeight = boundaryCollider.bounds.min.y;
			}
		}else{
			Debug.Log ("boundary Object is not assigned");
		}

		// Overrides any inspector value, so snapping only happens if something sets the flag after
		// Start.
		snapBackToOrigPos = false;
	}
	
	void FixedUpdate () {
		//Run in fixed update because we are using rigid body
		//if we are inside the general horizontal bounds
		//check the object height
		if(transform.position.x > leftBoundary){
			if(transform.position.x < rightBoundary){
				if(constrainMinHeight){
					if(transform.position.y < minHeight){
						if(snapBackToOrigPos){
							transform.position = new Vector3(transform.position.x, origY, transform.position.z);
						}else{
							transform.position = new Vector3(transform.position.x, minHeight, transform.position.z);
						}
						// The return skips the ceiling check after a floor correction; e.g.
						// minHeight 0 and y -1 gives y 0.
						return;
					}
				}

				if(constrainMaxHeight){
					if(transform.position.y > maxHeight){
						if(snapBackToOrigPos){
							transform.position = new Vector3(transform.position.x, origY, transform.position.z);
						}else{
							transform.position = new Vector3(transform.position.x, maxHeight, transform.position.z);
						}
					}
				}
			}
		}
	}
}
