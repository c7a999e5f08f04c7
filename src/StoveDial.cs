/*
 * The stove starts on, with the burner visible and the dial turned. Each tap flips it on or off,
 * shows or hides the burner, tells every CookingObject, and turns the dial. Each physics step
 * checks whether any visible cooking object sits on the stove. Smoke plays only while the stove is
 * on and something is cooking, and stops otherwise.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class StoveDial : MonoBehaviour {

	public CookingObject[] cookingObjects;
	public GameObject stoveBurner;
	public ParticleSystem smoke;
	private bool isOn;
	private bool objectIsCooking;
	private bool isSmokeOn;

	public Transform dial;

	// Use this for initialization
	void Start () {
		isOn = true;
		stoveBurner.GetComponent<Renderer> ().enabled = true;

		RotateDial ();

	}
	
	void FixedUpdate(){
		objectIsCooking = false;
		
		// The loop ends at the first object found cooking.
		for (int i = 0; i < cookingObjects.Length && !objectIsCooking; ++i) {
			objectIsCooking = cookingObjects[i].cookingObject.GetComponent<Renderer>().enabled && cookingObjects[i].IsObjectOnStove();
		}
		
		TurnOnSmoke ();
	}
	
	private void TurnOnSmoke() {
		if (isOn && objectIsCooking) {
			// isSmokeOn makes Play and Stop run only when the state changes, not on every physics
			// step.
			if (!isSmokeOn) {
				isSmokeOn = true;
				smoke.Play ();
			}
		} else if (isSmokeOn) {
			isSmokeOn = false;
			smoke.Stop ();
		}
	}

	protected void OnEnable() {
		GetComponent<TapGesture> ().Tapped += tappedHandler;
	}
	
	protected void OnDisable() {
		GetComponent<TapGesture> ().Tapped -= tappedHandler;
	}
	
	protected void tappedHandler(object sender, System.EventArgs e) {

		isOn = !isOn;

		stoveBurner.GetComponent<Renderer>().enabled = isOn;
		for (int i = 0; i < cookingObjects.Length; ++i) {
			cookingObjects [i].TurnStoveOn (isOn);
		}
		RotateDial ();
	}

	private void RotateDial() {
		if (isOn) {
			// Writes only the z component of the quaternion directly: -0.8 when on and 0 when off,
			// keeping x, y and w.
			dial.rotation = new Quaternion (dial.rotation.x, dial.rotation.y, -.8f, dial.rotation.w);
		} else { 
			dial.rotation = new Quaternion (dial.rotation.x, dial.rotation.y, 0, dial.rotation.w);
		}
	}
}
