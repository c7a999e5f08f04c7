/*
 * Forwards a trigger entry to the base controller only when the other collider's tag exactly
 * equals tagName.
 */
using UnityEngine;

public class ColliderControllerTag : ThreeDColliderController {
	public string tagName;

	protected override void OnTriggerEnter(Collider other) {
		//Only accept tag only
		if(other.tag.Equals(tagName)) {
			base.OnTriggerEnter(other);
		}
	}
}
