/*
 * Sets up the base buoyancy area with fixed tuning: a strong linear push, fixed drag values, a
 * force that ignores mass, and a rule that objects must overlap it fully.
 */
using UnityEngine;

[RequireComponent( typeof( BoxCollider2D ) )]
public class SCR_CabinetBuoyancyArea : SCR_BuoyancyArea {

		protected override float LinearStrength
		{
			get{
				return 552;
			}
		}

		protected override float LinearDrag
		{
			get{
				return 4.50f;
			}
		}

		protected override float AngularDrag
		{
			get{
				return 40;
			}
		}

		protected override bool MassDependent
		{
			get{
				return false;
			}
		}

		protected override bool RequireFullyOverlapping
		{
			get{
				return true;
			}
		}
}
