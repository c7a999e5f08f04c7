/*
 * Forwards a trigger entry to the base controller only when the other collider's tag equals one of
 * tagName's entries; an empty list lets nothing through.
 */
using UnityEngine;

public class ColliderControllerMultipleTags : ThreeDColliderController {
	public string[] tagName;
	private bool accept;

	protected override void OnTriggerEnter(Collider other) {
		accept = false;
		for(int i=0; i < tagName.Length; i++) {
			//Only accept tag only
			if(other.tag.Equals(tagName[i])) {
				accept = true;
			}
		}

		if(accept) {
			base.OnTriggerEnter(other);
		}
	}
}
