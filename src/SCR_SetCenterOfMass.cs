/*
 * Sets the rigidbody's center of mass to the local Offset at start.
 */
using UnityEngine;

[RequireComponent( typeof( SCR_InGameObject ) )]
public class SCR_SetCenterOfMass : MonoBehaviour {

	public Vector2 Offset;

	public void Start(){
		GetComponent<Rigidbody2D>().centerOfMass = Offset;
	}
}
