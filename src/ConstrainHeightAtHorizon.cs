using UnityEngine;

public class ConstrainHeightAtHorizon : MonoBehaviour {

	public float horizonTop; // declared in editor
	public float horizonBottom; // declared in editor

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y > horizonTop){
			float newheight = horizonTop;
			transform.position = new Vector3(transform.position.x, newheight, transform.position.z);
		}

		if(transform.position.y < horizonBottom){
			float newheight = horizonBottom;
			transform.position = new Vector3(transform.position.x, newheight, transform.position.z);
		}
	}
}
