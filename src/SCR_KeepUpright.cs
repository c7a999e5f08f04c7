/*
 * Turns its object toward TargetAngle each physics step using a pair of opposite impulses. At
 * start it adds angular drag keyed by this component. The drag is removed on destroy or through
 * RemovePhysicsData, and Start skips adding it if it was already removed.
 */
using UnityEngine;

[RequireComponent( typeof( SCR_InGameObject ) )]
public class SCR_KeepUpright : MonoBehaviour {

	const float Strength = 500;
	const float AngularDrag = 100;

	const float DegreesToRadians = Mathf.PI / 180f;
	public const float Tolerance = 0.999f;

	public float Stiffness = 1;
	public float TargetAngle;

	private bool removedPhysicsData;

	public void Start(){

		if( !removedPhysicsData ){
			// Drag scales with Stiffness clamped to 0..1, so a Stiffness of 0.5 gives 50.
			GetComponent<SCR_InGameObject>().AddPhysicsData( this, null, AngularDrag * Mathf.Clamp01( Stiffness ), null, null );
		}
	}

	public void FixedUpdate(){

		// A stiffness of zero or a force-sleeping object gets no torque.
		if( Stiffness == 0 || GetComponent<SCR_InGameObject>().IsForceSleep() )
			return;
		
		// This is the up vector rotated by TargetAngle, so an angle of 90 gives (-1,0).
		var uprightAngle = new Vector3( Mathf.Sin( -TargetAngle * DegreesToRadians ), Mathf.Cos( -TargetAngle * DegreesToRadians ), 0 );
		
		var triggerInObject = transform.rotation * uprightAngle;

		// Scaling by inertia gives bodies of different size and mass a similar angular response.
		var magnitude = (Strength * Stiffness) * GetComponent<Rigidbody2D>().inertia;

		// Apply curve by pushing up an AngularStrength worth at a World unit away from
		// rigidbody transform. With a final optional Strength multiplier.
		GetComponent<Rigidbody2D>().AddForceAtPosition( new Vector2(0,magnitude) * Time.fixedDeltaTime, transform.position + triggerInObject, ForceMode2D.Impulse );
		// The opposite impulses form a couple, which turns the object without moving its position.
		GetComponent<Rigidbody2D>().AddForceAtPosition( new Vector2(0,-magnitude) * Time.fixedDeltaTime, transform.position - triggerInObject, ForceMode2D.Impulse );
	}

	public void RemovePhysicsData(){
		removedPhysicsData = true;
		GetComponent<SCR_InGameObject>().RemovePhysicsData( this );
	} 

	public void OnDestroy(){
		RemovePhysicsData();
	}

	public void DestroySelf(){
		Object.Destroy( this );
	}
}
