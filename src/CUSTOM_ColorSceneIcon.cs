/*
 * Every frame, registers each listed scene icon with the color button on "Panel" when the loaded
 * scene's name contains the part of the icon's name before its first underscore.
 */
using UnityEngine;

public class CUSTOM_ColorSceneIcon : MonoBehaviour {
	
	public CUSTOM_ColoredObject[] scenes;

	private IColorSubject _colorButton;
	private GameObject _canvasObject;

	// Use this for initialization
	void Start () {
		_canvasObject = GameObject.Find ("Panel");
		_colorButton = _canvasObject.GetComponent<CUSTOM_ColorButton> ();
	}
	
	// Update is called once per frame
	void Update () {
		string sceneName = Application.loadedLevelName;

		for (int i = 0; i < scenes.Length; i++) {
			// E.g. an icon named "Kitchen_Icon" matches any scene whose name contains "Kitchen".
			if (sceneName.Contains(scenes[i].name.Split('_')[0])){
				_colorButton.RegisterColorObject(scenes[i]);
			}
		}
	}
}
