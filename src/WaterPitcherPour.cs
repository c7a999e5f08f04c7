/*
 * When the pitcher is full and a collider tagged "Pour" enters, this looks up the Cups component
 * on that collider or its parents. It fills the first cup found, plays the WaterPitcherPour
 * animation and lowers the pitcher's level by one step.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class WaterPitcherPour : PourAnimation {
	
	public WaterPitcher pitcher; //the water jug

	private int CUP_INDEX = 0;




	protected override void OnTriggerEnter (Collider other) {

		// isFull stays true until the second pour empties the jug, so a full pitcher can fill two
		// cups.
		if (pitcher.isFull && other.CompareTag ("Pour")){

			Cups[] go = other.gameObject.GetComponentsInParent<Cups> ();
			if (go[CUP_INDEX] != null) {
				go [CUP_INDEX].FillWater ();
				GetComponent<Animation> ().Play ("WaterPitcherPour");
				pitcher.PourWater ();
			}
		}
	}
}
