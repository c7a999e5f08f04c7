using UnityEngine;

// Calculates Horizontal Parallax Effect
public class Parallax : MonoBehaviour {

	const float rotThreshold = 0.2f;

	public float deltaX;
	public float deltaY;

	private Vector3 startPos;
	private Vector2 endPos;


	public bool debug;

	void Awake(){

		// If running on mac editor, set debug to true
		if(Application.platform == RuntimePlatform.OSXEditor){
			debug = true; 
		}
	}

	void Start(){
		startPos = transform.position;
		endPos.x = 0.0f; endPos.y = 0.0f;
	}

	void Update(){

		// If Debugging:
		if(debug){
			Vector3 mpos = Input.mousePosition;

			//Normalize mouse x and y
			float width = Screen.width * 0.5f;
			float height = Screen.height * 0.5f;

			// Clamp the values of both
			float ax = Mathf.Clamp( (mpos.x - width) / width, -1.0f, 1.0f);
			float ay = Mathf.Clamp( (mpos.y - height) / height, -1.0f, 1.0f);

			// Get the target place that we are trying to lerp to (or the object's next pos)
			endPos = Vector2.Lerp(endPos, new Vector2( (-1.0f * ax * deltaX), (-1.0f * ay * deltaY) ), Time.deltaTime * 5.0f);

			// Get the position of the bg by combining the start point and the target position
			transform.position = new Vector3(startPos.x + endPos.x, startPos.y + endPos.y, startPos.z);

		// If Device: Get accelerometer ( and normalize it (not really needed, should be normalized btwn -1 and 1)
		// Only track coordinates past 0.2f or less but -0.2f or higher otherwise, allows for a little jitteriness
		} else {

			float ax = Input.acceleration.x;
			float ay = Input.acceleration.y;

			if (ax > rotThreshold || ax < -rotThreshold || ay > rotThreshold || ay < -rotThreshold) {
					
				// Get the target place that we are trying to lerp to (or the object's next pos)
				endPos = Vector2.Lerp( endPos, new Vector2( (ax * deltaX), (ay * deltaY)), Time.deltaTime * 5.0f);

				// Get the position of the bg by combining the start point and the target position
				transform.position = new Vector3(startPos.x + endPos.x, startPos.y + endPos.y, startPos.z);
				
			}
		}
	}

}
