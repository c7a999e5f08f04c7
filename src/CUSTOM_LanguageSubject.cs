/*
 * Each click flips isOn and passes it to the localization manager as the label visibility.
 */
using UnityEngine;
using System.Collections;

using TouchScript;
using TouchScript.Gestures;

public class CUSTOM_LanguageSubject : MonoBehaviour {
	public ArrayList observers;
	public bool isOn;

	private void Awake () {	
		observers = new ArrayList();
	}

	public void OnClickUI(){
		isOn = !isOn;
		
		LocalizationManager.Instance.SetVisiblity(isOn);
	}

}
