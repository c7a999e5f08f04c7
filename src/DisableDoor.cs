/*
 * Every physics tick, the listed colliders are enabled while this object sits right of the
 * switch's x, and disabled otherwise.
 */
using UnityEngine;

public class DisableDoor : MonoBehaviour {

	public BoxCollider[] cutBox;
	public BoxCollider turnSwitch;

	void FixedUpdate() {
		if (this.transform.position.x > turnSwitch.transform.position.x) {
			for (int i = 0; i < cutBox.Length; i++) {
				cutBox [i].enabled = true;
			}
		} else {
			for (int i = 0; i < cutBox.Length; i++) {
				cutBox [i].enabled = false;
			}
		}
	}
}
