/*
 * Sends the event when the first reveal slider element reaches rightEdge or beyond. It re-arms
 * only after the element passes left of leftEdge, so small moves near one edge don't refire it.
 */
using UnityEngine;

public class Custom_OnSliderOpen : Trigger 
{

	public GameObject revealSlider;
	private float xReveal;
	public float rightEdge = -1f;
	public float leftEdge = -10f;
	private bool hasTriggered;

	private void Update () 
	{
		revealSlider = RevealSliderManager.Instance.SliderElements[0].gameObject;
		xReveal = revealSlider.transform.position.x;
			
		if (xReveal >= rightEdge && !hasTriggered)
		{
			SendEvent ();
			hasTriggered = true;
		}
		
		if (xReveal < leftEdge && hasTriggered) {
			hasTriggered = false;
		}
	}
}
