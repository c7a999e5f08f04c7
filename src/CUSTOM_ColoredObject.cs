/*
 * Makes a UI image, text or sprite follow the shared color button while it is registered. It
 * restores the color it started with when it is deregistered.
 */
using UnityEngine;
using UnityEngine.UI;

using TouchScript;
using TouchScript.Gestures;

public class CUSTOM_ColoredObject : MonoBehaviour, IColorObserver {

	public bool isStatic = false;
	public bool isSelected = false;

	/// <summary>
	/// Left null when no "Panel" object exists, so the click and Register and Remove methods then
	/// fail.
	/// </summary>
	private IColorSubject _colorButton;
	private GameObject _canvasObject;

	private Color _startColor;

	void Start () {
		// Captured before any registration recolors it, so deselecting can restore it.
		_startColor = GetColor();

		_canvasObject = GameObject.Find ("Panel");
		if(_canvasObject == null){
			return;
		}
		_colorButton = _canvasObject.GetComponent<CUSTOM_ColorButton> ();

		// Static or preselected objects register at once and take the current color.
		if ( (isStatic == true ) || (isSelected == true) ) {
			_colorButton.RegisterColorObject (this);
		}
	}

	public void OnClickUI(){
		isSelected = !isSelected;
		if(isSelected){
			_colorButton.RegisterColorObject(this);
		} else {
			_colorButton.RemoveColorObjects(this);
			UpdateColor(_startColor);
		}
	}

	public void RegisterSelf () 
	{
		isSelected = true;
		_colorButton.RegisterColorObject (this);
	}
	
	public void RemoveSelf () 
	{
		isSelected = false;
		_colorButton.RemoveColorObjects (this);
		UpdateColor(_startColor);
	}

	void OnDestroy () {
		if (_colorButton != null) {
			_colorButton.RemoveColorObjects (this);
		}
	}

	/// <summary>
	/// Only the first component found is tinted, checked in the order Image, Text, SpriteRenderer.
	/// </summary>
	public void UpdateColor (Color color)
	{
		if (GetComponent<Image> () != null) {
			GetComponent<Image> ().color = color;
		} else if (GetComponent<Text> () != null) {
			GetComponent<Text> ().color = color;
		} else if (GetComponent<SpriteRenderer> () != null) {
			GetComponent<SpriteRenderer> ().color = color;
		}
	}

	public Color GetColor()
	{
		if (GetComponent<Image> () != null) {
			return GetComponent<Image> ().color;
		} else if (GetComponent<Text> () != null) {
			return GetComponent<Text> ().color;
		} else if (GetComponent<SpriteRenderer> () != null) {
			return GetComponent<SpriteRenderer> ().color;
		}

		// Returned when none of the three components is present.
		return new Color32(0xff, 0xaa, 0xaa, 0xaa);
	}
}
