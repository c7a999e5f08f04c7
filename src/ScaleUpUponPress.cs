/*
 * Enlarges the object to 1.1 on x and y while pressed and sets it to 1 on release. Both gesture
 * components must be present.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript;

public class ScaleUpUponPress : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		GetComponent<PressGesture>().Pressed += pressedHandler;
		GetComponent<ReleaseGesture>().Released += releasedHandler;
	}
	
	void OnDisable(){
		GetComponent<PressGesture>().Pressed -= pressedHandler;
		GetComponent<ReleaseGesture>().Released -= releasedHandler;
	}
	
	void releasedHandler(object sender, System.EventArgs e){
		// These are absolute values, so any scale set elsewhere is replaced by 1 after release.
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	void pressedHandler(object sender, System.EventArgs e){
		transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
	}	
}
