/*
 * Keeps whether the goat has left the ground-floor left room, stored under "goatGoneLeft" as its
 * inverse. True therefore means the goat is still there, and it drives the goat's and hat's active
 * state on load.
 */
using UnityEngine;

public class SCR_YemenFirstFloorLeftPersistentData:PersistentData

{
	public GameObject goat;
	public GameObject hat;

	public bool hasGoatLeft;
	public bool debug;
	public override string GetHomeName()
	{
		return "yemen";
	}

	protected override void Save()
	{
		// E.g. hasGoatLeft true stores false, and the next Load hides the goat.
		SetBool("goatGoneLeft",!hasGoatLeft);
	}

	public void SetGoatOutExternal(){

		hasGoatLeft=true;
	}

	protected override void Load()
	{
		if (debug) {
			GetBool("goatGoneLeft", s=>{
				print("goat gone left" +s);
			});

			GetBool("hasHat", s=>{
				print("has hat " +s);
			});

			print("hasGoatLeft LeftRoom"+hasGoatLeft);
		}


		GetBool("goatGoneLeft", s=>{goat.SetActive(s);});
		GetBool("goatGoneLeft", s=>{hasGoatLeft=!s;});

		// update only if goat is active
		if(goat.activeSelf){
			
			GetBool("hasHat", s=>{
				print("has hat " +s);
			});
			GetBool("hasHat", s=>{hat.SetActive(s);});

		}




	}

}
