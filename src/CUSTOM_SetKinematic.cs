/*
 * On event, sets the required Rigidbody2D's isKinematic to setTo.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CUSTOM_SetKinematic : ActionEvent {

	public bool setTo;

	public override void OnEvent(){
		gameObject.GetComponent<Rigidbody2D>().isKinematic = setTo;
	}
}
