/*
 * Pushes the object sideways when flicked: while enabled, it listens to the FlickGesture on the
 * same object and adds a fixed force along x to its Rigidbody2D.
 */
using UnityEngine;
using TouchScript.Gestures;

public class AddHorizontalForceAfterFlick : MonoBehaviour {

	public float force = 100.0f;

	void OnEnable () {
		if ( GetComponent<FlickGesture>() ) 
		{
			GetComponent<FlickGesture>().Flicked += addforceUponFlick;
		}
	}
	
	void OnDisable () {
		if ( GetComponent<FlickGesture>() ) 
		{
			GetComponent<FlickGesture>().Flicked -= addforceUponFlick;
		}
	}

	void addforceUponFlick(object sender, System.EventArgs e){

		if(GetComponent<Rigidbody2D>() != null){
			// A negative force pushes left; the y part is always zero.
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (force, 0.0f));
		}

	}
}
