/*
 * Moves any collider entering this trigger onto newLayer, storing its former layer in origLayer.
 */
using UnityEngine;

public class SwitchLayerOnEnter : MonoBehaviour {

	public int newLayer;

	int origLayer;

	void OnTriggerEnter(Collider other){
		origLayer = other.gameObject.layer;

		other.gameObject.layer = newLayer;
	}
}
