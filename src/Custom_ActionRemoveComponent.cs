/*
 * On event, destroys the assigned component if it still exists.
 */
using UnityEngine;

public class Custom_ActionRemoveComponent : ActionEvent {

	public Component componentToDestroy;
	
	
	public override void OnEvent(){
		if (componentToDestroy != null)
		Destroy(componentToDestroy);
	}
}
