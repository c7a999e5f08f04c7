/*
 * Opens the door by itself. On enable it reads the saved room state and starts the door animation
 * if room is 1; that animation hides the background and saves room 1 back.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class AutomaticDoor : DoorAction {
	private HomeData homeData;
	public GameObject background;

	protected override void OnEnable(){
		base.OnEnable();
		
		homeData = StateStorage.LoadData<HomeData>("RoomState");
		if (homeData.room == 1) {
			BeginDoorAnimation();
		}
	}
	
	public override void BeginDoorAnimation () {
		if (background != null) {
			background.GetComponent<Renderer>().enabled = false;
		}
		base.BeginDoorAnimation();
		
		homeData.room = 1;
		homeData.Save();
	}
}
