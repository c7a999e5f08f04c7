using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class TiltWhenDragged : MonoBehaviour {

	//AngleOfTilt indicates by how much the object is rotated around the z axis
	public float AngleOfTilt = 1.0f;
	public float MaxTiltAngle = 0.5f;
	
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
		if(-transform.rotation.z < MaxTiltAngle){
			transform.Rotate(Vector3.back * AngleOfTilt);
		}
	}
}
