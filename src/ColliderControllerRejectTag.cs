/*
 * Forwards a trigger entry to the base controller unless the other collider's tag equals one of
 * tagName's entries; an empty list lets every entry through.
 */
using UnityEngine;

public class ColliderControllerRejectTag : ThreeDColliderController {
	public string[] tagName;
	private bool reject;

	protected override void OnTriggerEnter(Collider other) {
		reject = false;
		for(int i=0; i < tagName.Length; i++) {
			//Reject collisions belonging to designated tag
			if(other.tag.Equals(tagName[i])) {
				reject = true;
			}
		}

		if(!reject) {
			base.OnTriggerEnter(other);
		}
	}
}
