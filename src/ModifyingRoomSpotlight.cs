/*
 * Keeps the spotlight at its starting intensity while isDaytime is set, and at nightTimeIntensity
 * otherwise, reapplying this every physics step.
 */
using UnityEngine;

public class ModifyingRoomSpotlight : MonoBehaviour {

	public bool isDaytime;
	public Light spotlight;
	public float nightTimeIntensity;

	private float originalIntensity;

	void Awake () {
		originalIntensity = spotlight.intensity;
	}

	void FixedUpdate () {
		if(isDaytime){
			spotlight.intensity = originalIntensity;
		}else{
			spotlight.intensity = nightTimeIntensity;
		}
	}
}
