/*
 * Sends the event when the first reveal slider element reaches leftEdge or beyond. It re-arms only
 * after the element passes right of rightEdge, so small moves near one edge don't refire it.
 */
using UnityEngine;

public class Custom_OnSliderClose : Trigger 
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
			
		if (xReveal <= leftEdge && !hasTriggered)
		{
			SendEvent ();
			hasTriggered = true;
		}
		
		if (xReveal > rightEdge && hasTriggered) {
			hasTriggered = false;
		}
	}
}
