/*
 * Toggles the water and bubble particle systems on each tap and reports whether the water is
 * playing, which Soap polls every physics step.
 */
using UnityEngine;
using TouchScript.Gestures;

public class Bathtub : MonoBehaviour {

	public ParticleSystem water;

	public ParticleSystem bubbles;
	// Use this for initialization
	private void OnEnable()
	{
		// Without a TapGesture nothing is subscribed, so taps never toggle the tub.
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().Tapped += handlerTapped;
		}
		
	}
	
	private void OnDisable()
	{
		if(GetComponent<TapGesture>() != null)
		{
			GetComponent<TapGesture>().Tapped -= handlerTapped;
		}
	}
	
	private void handlerTapped (object sender, System.EventArgs e)
	{
		if (water.isPlaying)
		{
			water.Stop();
		}
		else
		{
			water.Play();
		}
		
		if (bubbles.isPlaying)
		{
			bubbles.Stop();
		}
		else
		{
			bubbles.Play();
		}
	}
	
	public bool IsWaterOn(){
		return water.isPlaying;
	}
}
