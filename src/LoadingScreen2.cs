/*
 * Rotates the spinner clockwise by the current wall-clock second while shouldSpin is set, so it
 * moves in one-second steps.
 */
using UnityEngine;

public class LoadingScreen2 : MonoBehaviour {

	public GameObject spinner;
	public bool shouldSpin;
	public float minutesToDegrees = 66.666666666f;

	void Update () {
		if(shouldSpin){
			System.DateTime time = System.DateTime.Now;

			spinner.transform.localRotation = Quaternion.Euler(0, 0, -time.Second*minutesToDegrees);
		}
	}

}
