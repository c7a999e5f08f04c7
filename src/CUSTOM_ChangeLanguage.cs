/*
 * Lets the user cycle through the languages chosen on the dashboard and shows the current one on a
 * button label. Awake caches the localization manager, and Start and each level load call
 * SyncLanguageSet, which rebuilds the language list and points the cycle index at the active
 * language. Each button click moves to the next entry and applies it to the manager and the
 * dashboard. It also logs the tap and relabels the button.
 */
using UnityEngine;
using System.Collections.Generic;

using TouchScript;
using TouchScript.Gestures;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class CUSTOM_ChangeLanguage : MonoBehaviour {

	public Text currentLanguage;

	private LocalizationManager _manager = null;
	private string[] _languages = null;
	private int _index = 0;

	private void Awake () {
		_manager = LocalizationManager.Instance;
		currentLanguage.text = _manager.LanguageCode;
	}

	private void Start() {
		SyncLanguageSet();
	}

	public void OnButtonClick() {
		// Wraps to the start of the list, e.g. with three languages an index of 2 becomes 0.
		_index = (_index + 1) % _languages.Length;
		string newLanguage = _languages[_index];
		
		LocalizationManager.Instance.SetLanguage(newLanguage);

		External.DashboardSetLanguage(newLanguage);
		
		var eventProperties = new Dictionary<string, object>
		{
			{"Set Language", newLanguage}
		};
		
		Amplitude.Instance.logEvent("Tap Language", eventProperties);
		
		SetLanguageButtonText(newLanguage);
	}

	void OnLevelWasLoaded () {
		SyncLanguageSet();
	}

	/// <summary>
	/// Codes that have a short label are shown smaller so they fit, e.g. "en-GB" shows as "en-gb"
	/// at 0.65 scale; any other code is shown unchanged at full scale.
	/// </summary>
	private void SetLanguageButtonText(string code)
	{
		if(code == "zh-Hant" || code == "zh-hant"){
			currentLanguage.text = "zh-h";
			currentLanguage.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
		}
		else if(code == "zh-Hans" || code == "zh-hans"){
			currentLanguage.text = "zh-s";
			currentLanguage.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
		}
		else if(code == "en-GB"){
			currentLanguage.text = "en-gb";
			currentLanguage.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
		}
		else if(code == "en-AU"){
			currentLanguage.text = "en-au";
			currentLanguage.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
		}
		else if(code == "en-IN"){
			currentLanguage.text = "en-in";
			currentLanguage.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
		}
		else{
			currentLanguage.text = code;
			currentLanguage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public void SyncLanguageSet ()
	{
		// Sync the index/ languageCode
		string loadedLanguage = string.Empty;

		string langStr = External.DashboardGetLanguagesSetByUser();
		// The dashboard returns a comma-separated list; entries are compared exactly, so the
		// spacing and case must match the manager's codes.
		_languages = langStr.Split(',');

		_index = 0;
		LocalizationManager lm = LocalizationManager.Instance;
		for(int i = 0; i < _languages.Length; i++){
			if(_languages[i] == lm.LanguageCode){
				_index = i;
				loadedLanguage = _languages[i];
				break;
			}
		}

		// When the active language is not in the user's set, the first entry becomes active on
		// both the dashboard and the manager.
		if (loadedLanguage.Length == 0 && _languages.Length > 0) {
			External.DashboardSetLanguage(_languages[0]);
			LocalizationManager.Instance.SetLanguage(_languages[0]);
		}

		// Reads the manager again so the label shows the language that was finally applied.
		SetLanguageButtonText(_manager.LanguageCode);
	}
}
