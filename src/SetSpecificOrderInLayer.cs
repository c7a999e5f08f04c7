/*
 * In Start, applies a fixed sorting layer and order to this object's renderer and can print the
 * result. Without a renderer it only prints a message.
 */
using UnityEngine;

public class SetSpecificOrderInLayer : MonoBehaviour {

	public string sortingLayerName;
	public int orderNumber;
	public bool debug;

	// Use this for initialization
	void Start () {

		if (sortingLayerName != null && GetComponent<Renderer>() != null) {
			GetComponent<Renderer>().sortingLayerName = sortingLayerName;
			GetComponent<Renderer>().sortingOrder = orderNumber;

			if(debug){
				print(gameObject.name +GetComponent<Renderer>().sortingLayerName + " " + GetComponent<Renderer>().sortingOrder);
			}
		} else {
		
			print (" cannot find renderer or maybe you forgot sortingLayer Name");
		}
	}

}
