/*
 * In Start, assigns the set sorting layer and order to the referenced particle system's renderer.
 * With no particle system assigned, nothing changes.
 */
using UnityEngine;

public class SetSpecificOrderAndLayerParticles : MonoBehaviour {

	public ParticleSystem particleSystem;
	public int sortingOrder;
	public string sortingLayerName = "Default";

	// Use this for initialization
	void Start () {

		if (particleSystem) {
			particleSystem.GetComponent<Renderer> ().sortingLayerName = sortingLayerName;
			particleSystem.GetComponent<Renderer> ().sortingOrder = sortingOrder;
		}

	}

}
