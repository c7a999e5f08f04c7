/*
 * Tapping a chalk stores its home position on the first tap, moves it half a unit left of that
 * home, and sends every chalk in otherChalk back to its own home, so only one chalk sits offset at
 * a time. Reset puts it back, hides its renderer and clears the flag, so the next tap captures
 * home again.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;

public class Chalk: ResetObject{

	public GameObject sidewalk;
	public string color;
	public Chalk[] otherChalk;

	public Vector3 originalPosition;
	private bool initialized;

	protected virtual void OnEnable() {
		GetComponent<TapGesture> ().Tapped += drawingHandler;		
	}

	protected virtual void OnDisable() {
		GetComponent<TapGesture> ().Tapped -= drawingHandler;		
	}

	protected void drawingHandler(object sender, System.EventArgs e)
	{
		if (!initialized) {

			originalPosition = transform.position;
			initialized = true;
		}
		// The offset is taken from the stored home, not the current position, so taps never add
		// up: home x = 3 gives x = 2.5 on every tap.
		transform.position = new Vector3 (originalPosition.x-.5f, originalPosition.y, originalPosition.z);

		for (int i = 0; i < otherChalk.Length; ++i) {
			otherChalk [i].ReturnToHome ();
		}
	}

	protected void ReturnToHome()
	{
		// A chalk that was never tapped has no stored home, so it stays where it is.
		if (initialized) {
			transform.position = originalPosition;
		}
	}


	public override void Reset() {
		transform.position = originalPosition;

		GetComponent<Renderer>().enabled = false;
		initialized = false;
	}
	}
