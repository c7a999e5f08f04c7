using UnityEngine;
using GlobalsExtensions;

public class SystemLabels : MonoBehaviour {

	public GameObject textField;
	public bool allowFade;
	public float beginFade = 5.0f;
	public float fadeTime = 2f;
	public float iphoneTextSize = 30f;
	public float ipadTextSize = 64f;

	bool _isOn = true;
	float _timer;
	SysFontText _textFieldSys;
	CameraController _camControl;

	void Start () {
		
		// Set the font size based on the device type
		_camControl = Camera.main.GetOrAddComponent<CameraController>();
		_textFieldSys = textField.GetComponent<SysFontText>();

		if (GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPhoneDevice) {
			_textFieldSys.FontSize = (int)iphoneTextSize;
		} else if (GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPadDevice) {
			_textFieldSys.FontSize = (int)ipadTextSize;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(allowFade){

			// If it's on and it's time to: DISABLE
			if( _isOn ) {
				_timer += Time.deltaTime;
				if( _timer > beginFade ) {

					_isOn = false;

					iTween.FadeTo(textField, iTween.Hash("alpha", 0.0f, "time", fadeTime,
						"oncomplete", "DisableText", "oncompletetarget", gameObject));

				}

			}

			if(_camControl.isCameraMoving){
				_isOn = false;
				DisableText();
			}

		}
	}

	// At the end of a fade, disable the textfield
	void DisableText(){
		textField.GetComponent<Renderer>().enabled = false;

	}


}
