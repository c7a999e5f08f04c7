/*
 * Holds per-object drag tuning as multipliers over shared defaults, plus an optional grab point
 * and an optional layer override.
 */
using UnityEngine;

public class SCR_CustomDraggingData : MonoBehaviour {

	public const float DefaultScaleGrabToCenter = .3f; // Control grab over center of object
	public const float DefaultInteractScalar = 240; 
	public const float DefaultLinearDrag = 24;
	public const float DefaultAngularDrag = 24;

	public float interactScalar = 1; 
	public float linearDrag = 1;
	public float angularDrag = 1;

	public Vector2 LocalGrabPointOverride;
	public string LayerOverride;

	/// <summary>
	/// Each exposed value is the multiplier times its default, so an interactScalar of 0.5 gives
	/// 120.
	/// </summary>
	public float InteractScalar{ get{ return interactScalar * DefaultInteractScalar; } }
	public float LinearDrag{  get{ return linearDrag * DefaultLinearDrag; } }
	public float AngularDrag{ get{ return angularDrag * DefaultAngularDrag; } }

	public static Vector2 ProcessGrabPoint( SCR_CustomDraggingData data, Vector2 centerOfMass, Vector2 localGrabPoint ){
		// A missing component or a zero override takes the default path, so an override can never
		// sit exactly at the origin.
		if( data == null || data.LocalGrabPointOverride == Vector2.zero){

			// Pulls the grab point to 30% of its offset from the center of mass: center (0,0) and
			// grab (1,0) give (0.3,0).
			return centerOfMass + (localGrabPoint - centerOfMass) * DefaultScaleGrabToCenter;	
		}else{
			// This works out to the override point itself.
			return centerOfMass + (data.LocalGrabPointOverride - centerOfMass);
		}
	}
}
