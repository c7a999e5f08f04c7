/*
 * Applies the configured sorting layer name and order to the plane's renderer once, at Start.
 */
using UnityEngine;

public class ChangePlaneSort : MonoBehaviour {
  public GameObject plane;
  public int orderNumber;
  public string layerName;

	// Use this for initialization
	void Start () {
    plane.GetComponent<Renderer>().sortingLayerName = layerName;
    plane.GetComponent<Renderer>().sortingOrder = orderNumber;
	}
}
