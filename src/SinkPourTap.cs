/*
 * A tap toggles pouring. While pouring, each FixedUpdate adds water to the target sink, and the
 * pour stream particles play or stop with the toggle if they are assigned.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class SinkPourTap : MonoBehaviour {

	public ParticleSystem pourStream;
	public OutdoorSink pourTo;
	
	public float pourRate = .2f;

	bool pouring;

	void OnEnable() {
		if (GetComponent<TapGesture>() != null)
			GetComponent<TapGesture>().Tapped += TappedHandler;
	}

	private void OnDisable() {
		if (GetComponent<TapGesture>() != null)
			GetComponent<TapGesture>().Tapped -= TappedHandler;
	}

	void TappedHandler (object sender, System.EventArgs e) {
		pouring = !pouring;
		
		if( pourStream ) {
			if( pouring ){
				pourStream.Play();
			}
			else {
				pourStream.Stop();
			}
		}
	}

	void FixedUpdate () {
		if( pouring ) {
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so pourRate is per second: 0.2
			// adds 0.2 scale per second before the sink's own drain and clamp.
			pourTo.Fill( pourRate * Time.deltaTime );
		}
	}
}
