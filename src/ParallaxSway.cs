using UnityEngine;

// Calculates accelerometer magnitude to calculate sway angle
public class ParallaxSway : MonoBehaviour {

	public float tiltAngle;

	bool debug;

	public float smooth = 2.0f;

	// Use this for initialization
	void Awake () {
	}

	void Start(){
		debug = false;
	}
	
	void Update () {

		if(debug){

			Vector3 mpos = Input.mousePosition;

			//Normalize mouse x
			float width = Screen.width * 0.5f;

			// Clamp the values and convert to a "fraction" of the tilt angle to calibrate lower change
			float ax = Mathf.Clamp( (mpos.x - width) / width, -1.0f, 1.0f);

			float ay = ax * tiltAngle;

			Quaternion target = Quaternion.Euler(0, 0, ay);

			transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);
			
		} else {

			float ax = Input.acceleration.x;

			float threshold = 0.2f;

			if (ax > threshold || ax < -threshold) {

				float ay = ax * tiltAngle;
				Quaternion target = Quaternion.Euler(0, 0, ay);
				transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * smooth);
				
			}
		}
	}
}
