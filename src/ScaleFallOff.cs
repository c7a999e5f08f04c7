using UnityEngine;

public class ScaleFallOff : MonoBehaviour {

	public float minHeight;
	public float minScale;
	// Use this for initialization
	float origYpos;
	float origScale;
	void Start () {
		origScale = transform.localScale.x;
		origYpos = transform.position.y;
		if (minScale == 0f) {
			minScale = 0.45f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//figure out if object is at original y position or not
		float ypos = transform.position.y;
		//if its down at min level scaling should be smaller
		//if its at original y position and equal orig scale
		float scaleFactor = 1.0f - ExtensionMethods.mapFromInputToOutput(ypos, minHeight, origYpos, 0f, 1f);
		int localSign = (int) Mathf.Sign(transform.localScale.x);
		float clampAmount = 1.1f;
		scaleFactor = Mathf.Clamp(scaleFactor, 0.0f, clampAmount);
		scaleFactor = Mathf.Pow(scaleFactor, 4.0f);
		float newScale = ExtensionMethods.mapFromInputToOutput(scaleFactor, 0f, clampAmount, origScale, minScale);
		float newScaleX = newScale * localSign;
		Vector3 targetScale = new Vector3(newScaleX, newScale, newScale);
		transform.localScale = targetScale;
	}
}
