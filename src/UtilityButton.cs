/*
 * On each tap, flips isActive on every listed Utility and flags it, so that Utility applies the
 * change on its next physics step. The button's sprite is updated to match.
 */
using UnityEngine;

public class UtilityButton : MonoBehaviour {

	public Utility[] utilityToChange;
	public Sprite utilityOn;
	public Sprite utilityOff;

	private SpriteRenderer sr;

	void Awake () {
		sr = GetComponent<SpriteRenderer>();
	}

	void OnEnable () 
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped += tappedHandler;

		print (" On Enable");
	}
	
	void OnDisable () 
	{
		GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= tappedHandler;

		print (" On Disable");
	}

	private void tappedHandler(object sender, System.EventArgs e)
	{
		// The sprite is reset for each entry, so it ends up showing the last entry's new state; an
		// empty array changes nothing.
		for(int i = 0; i < utilityToChange.Length; ++i){
			utilityToChange[i].isActive = !utilityToChange[i].isActive;
			utilityToChange[i].changedActivity = true;

			print ("Changing is active on mouse down");

			if(utilityToChange[i].isActive){
				sr.sprite = utilityOn;
			}else{
				sr.sprite = utilityOff;
			}
		}
	}
}
