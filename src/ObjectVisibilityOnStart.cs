/*
 * In Start, when visibleOnStart is set, enables every SpriteRenderer and 3D Collider on
 * objectVisibility and its active children. When the flag is false, nothing is touched and the
 * existing states stay as they are.
 */
using UnityEngine;

public class ObjectVisibilityOnStart : MonoBehaviour {

	public GameObject objectVisibility;
	public bool visibleOnStart = true;

	// Use this for initialization
	void Start () {

		if (visibleOnStart) {
			SpriteRenderer[] spriteRenderers = objectVisibility.GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer renderer in spriteRenderers) {
				renderer.enabled  = visibleOnStart;
			}

			Collider[] coll = objectVisibility.GetComponentsInChildren<Collider>();
			foreach (Collider c in coll) {
				c.enabled = visibleOnStart;
			}
		}

	}

}
