/*
 * Declares a component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class HomesConstants : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
