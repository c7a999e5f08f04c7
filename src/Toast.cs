/*
 * Tapping the toast asks the linked Toaster to show the eaten sprite, which it does only for
 * toasted, unburnt toast. It also restarts the toaster's reset timer, so ResetToast runs about 15
 * seconds later.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Toast : MonoBehaviour {

	public Toaster toaster;

	void OnEnable() {
		GetComponent<TapGesture> ().Tapped += releasedHandler;
	}

	void OnDisable() {
		GetComponent<TapGesture> ().Tapped -= releasedHandler;
	}



	protected virtual void releasedHandler(object sender, System.EventArgs e)
	{

		if (toaster) {
			toaster.EatToast ();
			toaster.resetTimer = Time.time;	
		}
	}

}
