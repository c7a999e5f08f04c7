using UnityEngine;
using TouchScript.Gestures;

public class PanCameraMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		if(GetComponent<PanGesture>() != null){
			GetComponent<PanGesture>().Panned += panningHandler;
		}
	}

	void OnDisable(){
		if(GetComponent<PanGesture>() != null){
			GetComponent<PanGesture>().Panned -= panningHandler;
		}
	}

	void panningHandler(object sender, System.EventArgs e){
		Debug.Log("panning");
	}
}
