/*
 * Lets one hangable object hang from this object through a spring joint that is created once and
 * enabled while something hangs. SetHang attaches an object only when the area is free and the
 * object is not already hanging elsewhere, and it adds drag keyed by this area. EndHang undoes the
 * joint, the drag and the back-link. Leaving the trigger does nothing, so an object stays hung
 * until it is dragged, replaced, or the area is disabled.
 */
using UnityEngine;

[RequireComponent( typeof( SCR_InGameObject ) )]
public class SCR_HangableArea : PhysicsArea {
	const float Distance = 0.005f;
	const float DampingRatio = 0.7f;

	internal float Frequency = 1.66f;
	internal float LinearDrag = 5f;
	internal float AngularDrag = 5f;

	internal SCR_InGameObject Overlap;

	public bool SetAngularDrag = true;
	public bool CanBeReplaced = false;

	bool isInitialized = false;

	public void Start(){
		Initialize();
	}

	/// <summary>
	/// The guard lets SetHang run before Start and still find exactly one joint.
	/// </summary>
	void Initialize(){
		if( !isInitialized ){
			isInitialized = true;

			var joint = gameObject.AddComponent<SpringJoint2D>();
			joint.autoConfigureDistance = false;
			joint.dampingRatio = DampingRatio;
			joint.frequency = Frequency;
			joint.distance = Distance;
			joint.enableCollision = true;
		}
	}

	protected override void OverlapStart( SCR_InGameObject overlapObject ){
		// With CanBeReplaced, a new arrival evicts the current object. Otherwise the arrival is
		// ignored because Overlap is already set.
		if( CanBeReplaced && Overlap != null )
			EndHang();

		// Objects without SCR_Hangable give null here, and SetHang ignores null.
		var sceneObject = overlapObject.GetComponent<SCR_Hangable>();
		SetHang( sceneObject );
	}

	public void SetHang( SCR_Hangable hangable )
	{
		Initialize();
		
		if( Overlap == null && 
    	   hangable != null && 
    	   hangable.AttachedTo == null )
		{
			Overlap = hangable.GetComponent<SCR_InGameObject>();
			
			var joint = gameObject.GetComponent<SpringJoint2D>();
			joint.enabled = true;
			// The anchor sits 0.1 world units above the center of mass. Dividing by the y scale
			// converts this to local units, so a scale of 2 gives 0.05.
			joint.anchor = GetComponent<Rigidbody2D>().centerOfMass +  new Vector2( 0, 0.1f / transform.localScale.y );
			joint.connectedAnchor = Overlap.GetComponent<SCR_Hangable>().AttachPoint;
			joint.connectedBody = Overlap.GetComponent<SCR_Hangable>().GetComponent<Rigidbody2D>();
			
			if( SetAngularDrag )
				hangable.GetComponent<SCR_InGameObject>().AddPhysicsData( this, LinearDrag, AngularDrag, null, null );
			else
				hangable.GetComponent<SCR_InGameObject>().AddPhysicsData( this, LinearDrag, null, null, null );
			
			hangable.AttachedTo = this;
		}	
	}

	public void EndHang()
	{
		// Assumes something is hanging, because Overlap is read without a check.
		var hang = Overlap.GetComponent<SCR_Hangable>();
		hang.AttachedTo = null;
		Overlap.RemovePhysicsData( this );
		GetComponent<SpringJoint2D>().enabled = false;
		Overlap = null;
	}

	public void OnDisable(){
		if( Overlap != null )
			EndHang();
	}

	protected override void OverlapEnd( SCR_InGameObject overlapObject ){
	}
}
