/*
 * Holds objects that enter the box area. It tracks them in entry order, and each physics step it
 * pulls only the earliest one toward this area's rigidbody and turns it upright. Entering adds
 * angular drag when ForceUpright is set. Leaving removes this area's physics data and the object's
 * list entry.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof( BoxCollider2D ) )]
public class SCR_ForceArea : PhysicsArea {

	const float LinearStrength = 550;
	const float AngularStrength = 35;
	const float AngularDrag = 25;

	/// <summary>
	/// Entry order matters because only index 0 receives forces.
	/// </summary>
	List<SCR_InGameObject> inArea = new List<SCR_InGameObject>();

	public bool MoveToCenter = true;
	public bool ForceUpright = true;

	protected override void OverlapStart( SCR_InGameObject overlapObject )
	{
		if( ForceUpright ){
			overlapObject.AddPhysicsData( this, null, AngularDrag, null, null );
		}

		inArea.Add( overlapObject );
	}

	protected override void OverlapEnd( SCR_InGameObject overlapObject )
	{
		overlapObject.RemovePhysicsData( this );

		inArea.RemoveAll( a => a == overlapObject );
	}


	public void FixedUpdate(){

		// Entries for destroyed objects compare equal to null and are dropped here, so index 0
		// refers to a live object.
		inArea.RemoveAll( a => a == null );

		if( inArea.Count > 0 ){
			var firstInWins = inArea[ 0 ];

			if( !firstInWins.IsForceSleep() ){
				// Pull the object towards the center of the area.
				if( MoveToCenter ){
					var dif = GetComponent<Rigidbody2D>().position - firstInWins.GetComponent<Rigidbody2D>().position;
					// The pull grows with distance: an offset of 2 units gives a force of 2 × 550
					// × the fixed step.
					var magnitude = LinearStrength * Time.fixedDeltaTime;

					firstInWins.GetComponent<Rigidbody2D>().AddForce( dif * magnitude );
				}

				if( ForceUpright ){
					// Apply curve by pushing up an AngularStrength worth at a World unit away from
					// rigidbody transform.
					firstInWins.GetComponent<Rigidbody2D>().AddForceAtPosition( new Vector2(0,AngularStrength) * Time.fixedDeltaTime, firstInWins.transform.position + firstInWins.transform.up, ForceMode2D.Impulse );
					// Equal and opposite impulses one local up vector above and below the pivot
					// form a pure torque. This turns the object's up vector toward world up
					// without moving it.
					firstInWins.GetComponent<Rigidbody2D>().AddForceAtPosition( new Vector2(0,-AngularStrength) * Time.fixedDeltaTime, firstInWins.transform.position - firstInWins.transform.up, ForceMode2D.Impulse );
				}
			}
		}
	}
}
