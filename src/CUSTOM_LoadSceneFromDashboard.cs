/*
 * On Awake, gives the scene-load action the sidebar's last recorded scene as its target. When the
 * dashboard reports 1 for auto-continue, the trigger fires at once.
 */
using UnityEngine;

public class CUSTOM_LoadSceneFromDashboard : Trigger {

	// Use this for initialization
	private void Awake () {
		if (GameObject.Find ("Panel") != null) {
			GameObject sidebarObj = GameObject.Find ("Panel");
			if (sidebarObj != null) {
				CUSTOM_SlideSidebar sidebarScript = sidebarObj.GetComponent<CUSTOM_SlideSidebar> ();
				if (sidebarScript != null) {
					GetComponent<ACTION_LoadSceneFromDashboard> ().SceneName = sidebarScript.previousSceneName;
				}
			}
		}

		if (External.DashboardShouldAutoContinue() == 1) {
			this.LoadScene ("1");
		}
	}

	/// <summary>
	/// The time argument is ignored; the call only fires the trigger's event.
	/// </summary>
	public void LoadScene(string time)
	{
		SendEvent();
	}
}
