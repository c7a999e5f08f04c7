/*
 * Each physics step, compares the dashboard's state identifier with the last one seen. On a change
 * it resyncs the language and color buttons.
 */
using UnityEngine;

public class SidebarManager : MonoBehaviour {

	public CUSTOM_ChangeLanguage changeLang;
	public CUSTOM_ColorButton colorButton;

	/// <summary>
	/// Read once when the component is created, so changes made before that are not seen as a
	/// change.
	/// </summary>
	public int _dashBoardState = External.DashboardStateIdentifier();

	public void FixedUpdate(){
		if (_dashBoardState != External.DashboardStateIdentifier()) {
			changeLang.SyncLanguageSet ();
			colorButton.ChangeColorFromManager ();

			_dashBoardState = External.DashboardStateIdentifier();
		}
	}
}
