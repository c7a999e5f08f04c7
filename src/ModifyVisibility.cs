/*
 * Each tap flips a stored flag and applies it to the sprite's renderer. The flag starts false, so
 * the first tap always shows the sprite, whatever its initial state.
 */
using UnityEngine;
using TouchScript.Gestures;

public class ModifyVisibility : MonoBehaviour {

	public GameObject visibilitySprite;
	private bool isVisible;
	
	void OnEnable(){
		GetComponent<TapGesture>().Tapped += visibilityHandler;
	}
	
	void OnDisable(){
		GetComponent<TapGesture>().Tapped -= visibilityHandler;
	}
	
	void visibilityHandler(object sender, System.EventArgs e){
		isVisible = !isVisible;
		visibilitySprite.GetComponent<Renderer>().enabled = isVisible;
	}
	
}
