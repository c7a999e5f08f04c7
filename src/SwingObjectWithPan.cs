using UnityEngine;
using System.Collections;
using TouchScript.Gestures;
using System;
using TouchScript.Gestures.Simple;

[RequireComponent(typeof(AudioSource), typeof(SimplePanGesture))]
public class SwingObjectWithPan : MonoBehaviour {

	//min and max angle for map to input
	public float minInput = -2f;
	public float maxInput = 2f;

	//min and max angle rotation
	public float minRot = 20f;
	public float maxRot = -12f;

	public float smooth = 1f;

	public bool playAudio;

	public AudioClip audioClip;
	public float minAnglePlayAudio = 1.5f;
	private SimplePanGesture gesture;

	float angleRot;
	bool isPanning = false;

    public bool debug;

	void Awake () {
		gesture = GetComponent<SimplePanGesture>();
	}

	void Update() {
		// if pan gesture is active then transition to target rotation

		if (isPanning) {
			Quaternion target;
			target = Quaternion.Euler(new Vector3(0,  0, angleRot));
			
			//transition with slerp
			transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);
		}
	}

	protected virtual void OnEnable () {
		GetComponent<SimplePanGesture>().PanCompleted += HandlePanCompleted;
		GetComponent<SimplePanGesture>().Panned += HandlePanned;
	}
	
	protected virtual void OnDisable () {
		GetComponent<SimplePanGesture>().Panned -= HandlePanned;
		GetComponent<SimplePanGesture>().PanCompleted -= HandlePanCompleted;
	}
	
	protected virtual void HandlePanCompleted (object sender, EventArgs e) {

		isPanning = false;
		rock (angleRot);
	}


	//gets the delta pos and sees which angle it should rotate to.
	//lerp to the correct angle.
	protected virtual void HandlePanned (object sender, EventArgs e) {
		
		isPanning = true;
		// get pan difference
		Vector3 panDifference = gesture.WorldDeltaPosition;

	
		//we can invert with minangle and maxangle actually. The output range does not have to be ordered
		angleRot = ExtensionMethods.mapFromInputToOutput (panDifference.x, minInput, maxInput, minRot, maxRot);

		if (debug) {
			print (" delta pos   " + panDifference );
			print (" angle is    "+ angleRot);
		}
	}

	void rock(float angle){

		if (angle > 0.1f || angle < -0.1f) {
			//if positive -. goes negative if negative, goes poistive (1)
			float angleToOscillate = Mathf.Abs (angle) - 0.02f;

			int sign = angle > 0 ? -1 : 1;
			float end = sign * Mathf.Max (angleToOscillate - 1f, 0f);

			Hashtable rotateTo = iTween.Hash ("z", angle, "easetype", "linear", 
			                                  "oncomplete", "rock", "time", 0.5, 
			                                  "oncompleteparams", end);
			                                                   
			iTween.RotateTo (this.gameObject, rotateTo);

			if(playAudio && angle > minAnglePlayAudio){
				GetComponent<AudioSource>().PlayOneShot(audioClip);
			}
		}
	}


	IEnumerator Rock () {
		
		Hashtable rotateTo = iTween.Hash ("z", angleRot, "easetype", "linear", "time", 0.5);
		iTween.RotateTo (this.gameObject, rotateTo);
		angleRot *= -1;
		yield return new WaitForSeconds (0.1f);
		
	}
}
