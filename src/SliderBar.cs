using UnityEngine;
using TouchScript.Gestures;

public class SliderBar : MonoBehaviour {

	public Camera clippingCamera;
	public Camera topLayerCamera;
	public Camera screenBoundsCamera;
	public GameObject sliderGraphic;
	public GameObject slider;
	public float knobHeight = -15f;
	public float offset = 5f;

	private float sliderPercent;
	private Scissor script1;
	private Scissor script2;
	private float sliderMax;
	private float sliderMin;
	private bool isTouched;
	private float delta = 0.0001f;


	// Use this for initialization
	void OnEnable () {

		// camera parameters
		script1 = clippingCamera.GetComponent<Scissor>();
		script2 = topLayerCamera.GetComponent<Scissor>();

		// scale the slider so it takes up the whole screen
		sliderMax = screenBoundsCamera.orthographicSize * screenBoundsCamera.aspect;
		sliderMin = -sliderMax;

		// offset the slider so you can always grab it
		sliderMax -= offset;

		transform.position = new Vector3(sliderMin, transform.position.y, transform.position.z);

		// position the slider above slider 'bar'
		slider.transform.position = new Vector3(slider.transform.position.x, knobHeight, slider.transform.position.z);

	}
	
	// Update is called once per frame
	void Update () {

		// get the slider's value from 0 to 1
		float sliderPos = transform.position.x;
		float sliderScreenSize = sliderMax + Mathf.Abs(sliderMin);
		sliderPercent = Mathf.Abs( (sliderPos - sliderMin) / sliderScreenSize );
		sliderPercent += delta;
		sliderPercent = Mathf.Clamp(sliderPercent, 0f, 1f);

		// clip the cameras based on that percent
		script1.scissorRect = new Rect(0.0f, 0.0f, sliderPercent, 1.0f);
		script2.scissorRect = new Rect(0.0f, 0.0f, sliderPercent, 1.0f);

		// constrain bounds so it can't go out of the screen
		if(transform.position.x > sliderMax){
			transform.position = new Vector3(sliderMax, transform.position.y, transform.position.z);
		}

		if(transform.position.x < sliderMin){
			transform.position = new Vector3(sliderMin, transform.position.y, transform.position.z);
		}

		// lock the floor and the slider knob
		if(sliderGraphic.transform.position.y != knobHeight){
			sliderGraphic.transform.position = new Vector3(sliderGraphic.transform.position.x, knobHeight, sliderGraphic.transform.position.z);
		}

		if(slider.transform.position.y != knobHeight){
			slider.transform.position = new Vector3(slider.transform.position.x, knobHeight, transform.position.z);
		}


	}
}
