/*
 * When a collider whose tag matches any entry of tagNames enters the trigger, its parent, itself
 * and its direct children are moved to the newLayer layer. Each child that has a SpriteRenderer
 * also gets newSortingOrder.
 */
using UnityEngine;


public class ChangeLayerAndOrder : MonoBehaviour {

	public string[] tagNames;
	public string newLayer;
	public int newSortingOrder;
	private SpriteRenderer renderers;

	void OnTriggerEnter(Collider other){
		for (int i = 0; i < tagNames.Length; ++i) {
			if (other.tag.Equals (tagNames[i])) {
				other.transform.parent.gameObject.layer = LayerMask.NameToLayer (newLayer);
				other.gameObject.layer = LayerMask.NameToLayer (newLayer);
				// Iterating a Transform visits direct children only, so deeper descendants keep
				// their layer and order.
				foreach (Transform child in other.transform) {
					child.gameObject.layer = LayerMask.NameToLayer (newLayer);
					renderers = child.GetComponent<SpriteRenderer> ();
					if (renderers) {
						renderers.sortingOrder = newSortingOrder;
					} 
				}
			}
		}
	}

}
