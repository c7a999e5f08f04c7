/*
 * A brief black scene that loads "IntroScene" once, a quarter second after starting.
 */
using UnityEngine;
using System.Collections;

public class WaitSecondsLoad : MonoBehaviour {


	bool hasTriggered;

	// Use this for initialization
	public IEnumerator Start () {
		Debug.Log ("in black scene");
		yield return new WaitForSeconds(0.25f);

		if (!hasTriggered) {
			Application.LoadLevel ("IntroScene");
			hasTriggered = !hasTriggered;
		}
	}
}
