/*
 * Puts its own object on a named physics layer through a physics-data entry keyed by this
 * component. It can drop that entry when dragging starts.
 */
using UnityEngine;

[RequireComponent( typeof( SCR_InGameObject ) )]
// Sets the phyics layers that the target objects collides with.
public class ACTION_SetLayer : ActionEvent , IOnDragStart
{
	public string SetTo;
	public bool ResetOnDragStart;

	public override void OnEvent ()
	{
		// Removing first means a repeated trigger replaces this action's earlier entry instead of
		// adding another.
		GetComponent<SCR_InGameObject>().RemovePhysicsData( this );
		GetComponent<SCR_InGameObject>().AddPhysicsData( this, null, null, LayerMask.NameToLayer(SetTo), null  );
	}

	public void OnDragStart(){
		if( ResetOnDragStart ){
			GetComponent<SCR_InGameObject>().RemovePhysicsData( this );
		}
	}
}
