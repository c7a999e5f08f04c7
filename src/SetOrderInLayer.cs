/*
 * Sets the renderer's sorting order from its world y. With direction -1, objects lower on screen
 * draw in front. Movable objects recompute the order every frame, and others only in Start.
 */
using UnityEngine;

public class SetOrderInLayer : MonoBehaviour {

	public bool isMovable;
	public string sortingLayerName;
	public float factor;
	public int direction = -1;

	// Use this for initialization
	void Start () {

		if (sortingLayerName != null && GetComponent<Renderer>() != null) {
			GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		}

		float yPos = transform.position.y;
		GetComponent<Renderer>().sortingOrder = (int)computeSortingOrderFromY (yPos);

	}


	void Update(){

		if (isMovable) {
		float yPos = transform.position.y;
		GetComponent<Renderer>().sortingOrder = (int)computeSortingOrderFromY (yPos);
		}
	}

	/// <summary>
	/// Example: direction -1, factor 100 and y 2.5 give 97.5, which the caller truncates to 97.
	/// </summary>
	float computeSortingOrderFromY(float yPos){
		return direction * yPos + factor;
	}

}
