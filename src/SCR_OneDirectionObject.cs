/*
 * Makes a kinematic object that cannot be dragged and that other game objects can pass through in
 * the TargetDirection sense. On a qualifying collision it attaches a DisableCollisionController to
 * the incoming object. It stores that object's velocities from after the hit as overrides and
 * restores its velocities from before the hit. Collisions that do not pass play collision audio
 * instead.
 */
using UnityEngine;

public class SCR_OneDirectionObject : SCR_InGameObject {
	
	public Vector2 TargetDirection = new Vector2(0,1);
	const float NormalTargetDirectionMatch = 0.9f;
	const float VelocityForcePass = 1;

	public override void Awake(){
		base.Awake();

		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<SCR_InGameObject>().IsMouseInteract = false;
	}

	public override void OnCollisionEnter2D( Collision2D coll )
	{
		CollisionEnter( coll );

		bool foundAsWinner = false;

		var isCounted = coll.gameObject.GetComponent<SCR_InGameObject>();
		if( isCounted != null && DisableCollisionController.CanCreate( isCounted, this ) ){
			// Projects the negated relative velocity, and below that the contact's offset from the
			// incoming body's center of mass, onto TargetDirection.
			var incomingDir = Vector2.Dot( TargetDirection, -coll.relativeVelocity );
			var incomingNormal = Vector2.Dot( TargetDirection, coll.contacts[0].point - coll.rigidbody.worldCenterOfMass);

			// An object passes if it both moves along the direction and touches ahead of its
			// center, or if its speed along the direction exceeds 1.
			if( ( incomingDir > 0 && incomingNormal > 0 ) // Only verify for normals.
			    || incomingDir > VelocityForcePass ) // Always verify for forced fast moving objects.
			{
				var dc = coll.gameObject.AddComponent<DisableCollisionController>();
				dc.Initialize( this );
				dc.SetOverride = true;
				dc.OverrideVelocity = isCounted.GetComponent<Rigidbody2D>().velocity;
				dc.OverrideAngularVelocity = isCounted.GetComponent<Rigidbody2D>().angularVelocity;

				isCounted.GetComponent<Rigidbody2D>().velocity = isCounted.PreviousVelocity;
				isCounted.GetComponent<Rigidbody2D>().angularVelocity = isCounted.PreviousAngularVelocity;

				foundAsWinner = true;
			}
		}

		if( !foundAsWinner ){
			AudioManager.Instance.OnCollision( this, coll );
		}
	}
}
