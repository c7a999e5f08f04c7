/*
 * A paint brush moved by a pan gesture. Dipping it, by entering the bucket's bottom trigger and
 * then leaving its top trigger, loads paint. After that, panning while the brush is visible turns
 * on drawing in DrawLineWithMouse. Ending the pan turns drawing off, puts the brush back at
 * origPos and stops the brush drip. Sorting orders are swapped so the brush and its paint tip
 * layer correctly in and out of the bucket.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class PaintBrushDraw : MonoBehaviour {

	const string paintBucketTopTag = "PaintBucketTop";
	const string paintBucketBottomTag = "PaintBucketBottom";
	
	public DrawLineWithMouse drawScript;
	
	public GameObject paintAtBrushTip;
	
	public int orderInLayerrDipping;
	public int origOrderInLayer;
	
	public Vector3 origPos;
	
	bool hasDippedPaint;
	
	bool canDripPaintFromBrush;
	public ParticleSystem brushDrip;
	
	public ParticleSystem bucketDrip;

	protected virtual void OnEnable() {
		
		// A SimplePanGesture must be on this object; there is no null check here.
		GetComponent<SimplePanGesture>().PanCompleted += HandlePanCompleted;
		
		GetComponent<SimplePanGesture>().Panned += HandlePanned;
		
	}

	protected virtual void HandlePanCompleted (object sender, System.EventArgs e) {
		// hasDippedPaint stays true, so later pans draw again without another dip.
		drawScript.canDraw = false;
		transform.position = origPos;
		
		if(brushDrip != null){
			brushDrip.Stop();
		}
	}
	
	protected virtual void HandlePanned (object sender, System.EventArgs e) {
		
		
		
		// Drawing is enabled only while this object has a renderer and that renderer is enabled.
		if (GetComponent<Renderer>() && GetComponent<Renderer>().enabled) {

			if(hasDippedPaint){
				drawScript.canDraw = true;
			}
			
		}
	}
	
	protected virtual void OnDisable() {
		GetComponent<SimplePanGesture>().Panned -= HandlePanned;

		GetComponent<SimplePanGesture>().PanCompleted -= HandlePanCompleted;

	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == paintBucketBottomTag)
		{
			// Entering the bucket bottom flips the brush upside down and moves it and its tip to
			// the dipping sorting order.
			transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));	
			GetComponent<Renderer>().sortingOrder = orderInLayerrDipping;
			paintAtBrushTip.GetComponent<Renderer>().sortingOrder = orderInLayerrDipping;
			
			if(bucketDrip != null){
				bucketDrip.Play();
			}
		}
	}
	
	
	void OnTriggerExit(Collider other)
	{
		// Leaving through the top counts as a completed dip. The brush is turned upright, its drip
		// starts, and the paint tip is shown one sorting order above the brush so the paint draws
		// over it.
		if(other.gameObject.tag == paintBucketTopTag)
		{	
			transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));	
			
			hasDippedPaint = true;
			
			if(brushDrip != null){
				brushDrip.Play();
			}
			if(paintAtBrushTip != null ){
				
				paintAtBrushTip.GetComponent<Renderer>().enabled = true;
				GetComponent<Renderer>().sortingOrder = origOrderInLayer;
				paintAtBrushTip.GetComponent<Renderer>().sortingOrder = origOrderInLayer+1;	
				
			}
		}
		
	}


}
