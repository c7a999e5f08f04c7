/*
 * When any collider enters this trigger, the parent's box collider is switched back on.
 */
using UnityEngine;

public class CheckDoorEnable : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (!transform.parent.GetComponent<BoxCollider> ().enabled) {
			transform.parent.GetComponent<BoxCollider> ().enabled = true;
		}
	}
}
