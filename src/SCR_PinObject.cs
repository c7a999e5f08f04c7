/*
 * Pins its object in place at start. It turns off mouse interaction, sets the mass to 10, and adds
 * a hinge to the world at the center of mass. The hinge's limits of ±0.001 degrees let the object
 * barely rotate.
 */
using UnityEngine;

[RequireComponent( typeof( SCR_InGameObject ) )]
public class SCR_PinObject : MonoBehaviour {

	const float Mass = 10;
	
	public void Start(){

		GetComponent<SCR_InGameObject>().IsMouseInteract = false;
		GetComponent<Rigidbody2D>().mass = Mass;

		// The joint stays disabled while it is configured and is enabled only after its limits are
		// set.
		var joint = gameObject.AddComponent<HingeJoint2D>();
		joint.enabled = false;
		joint.anchor = GetComponent<Rigidbody2D>().centerOfMass;
		joint.connectedAnchor = GetComponent<Rigidbody2D>().worldCenterOfMass;
		joint.useLimits = true;
		var limit = joint.limits;
		limit.min = -0.001f;
		limit.max = 0.001f;
		joint.limits = limit;
		joint.enabled = true;
	}
	
	public void FixedUpdate(){
	}
}
