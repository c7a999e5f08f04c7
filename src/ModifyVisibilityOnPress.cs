/*
 * Each press forces the target renderer to the toBeVisible setting. Nothing reverts it on release,
 * so repeated presses change nothing.
 */
using UnityEngine;
using TouchScript.Gestures;

public class ModifyVisibilityOnPress : MonoBehaviour {

	public GameObject visibilitySprite;
	//in case we want to modify visibility
	public bool toBeVisible;
	void OnEnable(){
		GetComponent<PressGesture>().Pressed += HandlePressed;
	}
	
	void HandlePressed(object sender, System.EventArgs e){
		visibilitySprite.GetComponent<Renderer>().enabled = toBeVisible;
	}
	
	void OnDisable(){
		GetComponent<PressGesture>().Pressed -= HandlePressed;
	}
}
