/*
 * Each frame, shows the tray only while the colored object on this GameObject is selected.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using UnityEngine.UI;
using System.Xml.Serialization;

public class CUSTOM_RemoveTray : MonoBehaviour {

	public GameObject tray;
	private bool _showTray;

	CUSTOM_ColoredObject _colObj;

	void Start () {
		// Must be present on the same GameObject, or Update fails.
		_colObj = GetComponent<CUSTOM_ColoredObject>();
	}

	void Update () {
		tray.SetActive(_colObj.isSelected);
	}
}
