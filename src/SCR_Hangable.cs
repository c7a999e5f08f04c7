/*
 * Marks an object as hangable at AttachPoint and tracks the area holding it. Starting a drag
 * detaches it from that area.
 */
using UnityEngine;

[RequireComponent( typeof( SCR_InGameObject ) )]
public class SCR_Hangable : MonoBehaviour, IOnDragStart {
	public bool IsHanging{
		get{
			return AttachedTo != null;
		}
	}

	public Vector2 AttachPoint;
	internal SCR_HangableArea AttachedTo;

	public void OnDragStart(){
		if( AttachedTo != null ){
			AttachedTo.EndHang();
			AttachedTo = null;
		}
	}
}
