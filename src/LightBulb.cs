/*
 * Each click on this object flips isOn and shows or hides the point light's renderer to match.
 */
using UnityEngine;

public class LightBulb : MonoBehaviour {

	public bool isOn;
	public GameObject pointLight;

	void OnMouseDown () {
		isOn = !isOn;

		pointLight.GetComponent<Renderer>().enabled = isOn;
	}
}
