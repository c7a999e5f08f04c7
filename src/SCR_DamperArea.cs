/*
 * Slows objects that enter the box area by adding damping physics data keyed by this area, and
 * removes that data when they leave.
 */
using UnityEngine;

[RequireComponent( typeof( BoxCollider2D ) )]
public class SCR_DamperArea : PhysicsArea {
	const float LinearDamping = 3f;
	const float AngularDamping = 3f;

	const float DownwardVelocityRemove = 0.400f;

	protected override void OverlapStart( SCR_InGameObject overlapObject )
	{
		overlapObject.AddPhysicsData( this, LinearDamping, AngularDamping, null, 0 );

		// Only falling objects lose downward speed. A vertical velocity of -1 becomes -0.6, and
		// -0.3 is clamped to 0, so entering never pushes an object upward.
		if( overlapObject.GetComponent<Rigidbody2D>().velocity.y < 0 ){
			var newVel  = new Vector2( overlapObject.GetComponent<Rigidbody2D>().velocity.x, Mathf.Min( 0, overlapObject.GetComponent<Rigidbody2D>().velocity.y + DownwardVelocityRemove ) );
			overlapObject.GetComponent<Rigidbody2D>().velocity = newVel;
		}
	}

	protected override void OverlapEnd( SCR_InGameObject overlapObject )
	{
		overlapObject.RemovePhysicsData( this );
	}
}
