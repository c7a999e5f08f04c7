using UnityEngine;
using TouchScript.Gestures;

public class MagnifyingGlassHandler : MonoBehaviour {

	public GameObject[] zoomObjects;
	public GameObject background;
	public SliderBar slider;

	Vector3 originalPosSlider;
	bool enable;

	CameraZoom[] cameraZoom;

	// Use this for initialization
	void Start () {

		// If there's a slider, then we want to capture it's original position during the start
		// so when the CZs are done, the scissor can reset to the strarting position
		if(slider != null){
			originalPosSlider = slider.transform.position;
		}

		// Set all zooms to false at the beginning
		for(int i=0;i<zoomObjects.Length; i++){
			zoomObjects[i].SetActive(false);
		}

		enable = false;

		// Capture the CZ components to check if they are done zooming
		cameraZoom = new CameraZoom[zoomObjects.Length];
		for(int i=0;i<zoomObjects.Length; i++){
			cameraZoom[i] = zoomObjects[i].GetComponent<CameraZoom>();
		}

		if(background != null){
			background.GetComponent<Renderer>().enabled = false;
		}

	}

	void OnEnable(){
		GetComponent<TapGesture>().Tapped += ZoomToObject;

	}

	void OnDisable(){
		GetComponent<TapGesture>().Tapped -= ZoomToObject;

	}

	void ZoomToObject(object sender, System.EventArgs e){

		enable = !enable;

		for(int i=0;i<zoomObjects.Length; i++){
			zoomObjects[i].SetActive(enable);
		}

		if(background != null){
			background.GetComponent<Renderer>().enabled = enable;
		}



	}

	void FixedUpdate(){

		// If the magnifying glass is on and you can press home (enable == true) and if you are
		// zoomed out(indicating finished) then set the glass to be zoomed out and reconfigure
		// slider to start postion.

		for(int i=0; i<zoomObjects.Length; i++){

			if(cameraZoom[i].isZoomed()){
				enable = !enable;
				if(slider != null){
					slider.transform.position = originalPosSlider;
				}

				for(int j=0;j<zoomObjects.Length; j++){
					zoomObjects[j].SetActive(enable);
				}

				zoomObjects[i].GetComponent<CameraZoom>().setZoom(false);
			
			}
		}
	}

	public Vector3 GetSliderOrigin(){
		return originalPosSlider;
	}

	public void SetEnable( bool setBool, bool runLoop){

		enable = setBool;

		if(runLoop){
			for(int i=0;i<zoomObjects.Length; i++){
				zoomObjects[i].SetActive(enable);
			}
		}


	}
}
