/*
 * Persists whether the goat has left and whether the hat is on, under the keys goatGoneLeft and
 * hasHat. The external setters flag each event, and Save writes both flags. Load hides the goat if
 * it left, and only in that case restores the hat. Otherwise it clears the saved hat flag.
 */
using UnityEngine;

public class SCR_YemenFirstFloorRightPersistentData : PersistentData
{
    //these variables are changed by action events

	public bool isGoatOut;
	public bool hasHat;


	//use these for logic with animations
	public GameObject goat;
	public GameObject hat;

	public bool debug;

	public override string GetHomeName() {
		return "yemen";
	}

	protected override void Save () {

		//save to SetXXX references
		SetBool ("goatGoneLeft", isGoatOut);
		SetBool ("hasHat", hasHat);
	}

	public void setGoatOutExternal () {
		isGoatOut = true;

	}

	public void setHatOnExternal () {
		hasHat = true;

	}

	protected override void Load ()
	{
		if (debug) {
			GetBool ("goatGoneLeft", delegate(bool s) {
				print ("goat gone left" + s);
			});

			GetBool ("hasHat", delegate(bool s) {
				print ("has hat " + s);
			});
		
			print ("hasGoatLeft " + isGoatOut + "hat is on" + hasHat);
		}
	
	



		//to load state of scene
		GetBool("goatGoneLeft", delegate(bool s) {
			goat.SetActive (!s);
		});

		GetBool ("goatGoneLeft", delegate(bool s) {
			isGoatOut = s;
		});

		// When the goat is not out, the hat flag is forced false in storage as well, so the hat
		// cannot count as on.
		if (isGoatOut == false) {
			SetBool ("hasHat", false);
			hasHat = false;
			
		} else if (hat != null) {
		

			GetBool("hasHat", delegate(bool s) {
				hat.SetActive (!s);
			});


			GetBool ("hasHat", delegate(bool s) {
				hasHat = s;
			});

		
		}
	}
}
