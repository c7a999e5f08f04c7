/*
 * Hides a target object at start and toggles its renderer on each tap.
 */
using UnityEngine;
using TouchScript.Gestures;

public class TapChangeObjectState : MonoBehaviour {

	public GameObject tapToChangeStateObject;
	protected bool isOn;
	// Use this for initialization
	void Start () {
		isOn = false;
		tapToChangeStateObject.GetComponent<Renderer>().enabled = false;
	}

	protected void OnEnable(){
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	
	protected void OnDisable(){
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}
	
	protected void tappedHandler(object sender, System.EventArgs e){
		isOn = !isOn;
		tapToChangeStateObject.GetComponent<Renderer>().enabled = isOn;
	}
}
