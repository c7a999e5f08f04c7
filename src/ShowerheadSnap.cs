/*
 * Sets snapped on any 2D trigger enter and clears it on exit.
 */
using UnityEngine;

public class ShowerheadSnap : MonoBehaviour {


	public bool snapped = true;

	void OnTriggerEnter2D(Collider2D other)
	{
		snapped = true;
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		snapped = false;
	}
}
