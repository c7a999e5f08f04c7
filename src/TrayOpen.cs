/*
 * Toggles a tray between two positions on each tap. The TapGesture on this object calls
 * tapHandler, which tweens the tray toward the Tray component's final or origin position over half
 * a second and then flips the open flag.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class TrayOpen : MonoBehaviour {

	public GameObject tray;
	public Tray trayObj;

	private bool isOpen = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		GetComponent <TapGesture>().Tapped +=  tapHandler;
	}

	void OnDisable(){
		GetComponent <TapGesture>().Tapped -=  tapHandler;
	}

	void tapHandler(object sender, EventArgs e){

		if (isOpen == false) {
			iTween.MoveTo(tray, iTween.Hash("position", trayObj.GetTrayFinal(),"easeType","easeOutExpo","time",0.5f));
		} else {
			iTween.MoveTo(tray, iTween.Hash("position", trayObj.GetTrayOrigin(), "easeType", "easeOutExpo", "time", 0.5f));
		}

		// The flag flips as soon as the tween starts, so a second tap during the motion sends the
		// tray back the other way.
		isOpen = !isOpen;
	}

}
