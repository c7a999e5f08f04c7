/*
 * Splits the screen every frame at the slider's horizontal screen position. The Right scissor gets
 * the part to the right of the slider and the Left scissor the part to its left.
 */
using UnityEngine;

[RequireComponent(typeof(SliderJoint2D))]
public class LegacyRevealSlider : SCR_InGameObject 
{
	public SetupData Data;
	
	public Scissor Left;
	public Scissor Right;
	
	public override void Start() {

		base.Start();

		if(Data.CameraTargetMain != null) { 
			// The connected body ends up at the target area's x and this object's y, and joint
			// travel is limited to the area's half-width on either side.
			Vector2 connectedAnchor = GetComponent<SliderJoint2D>().connectedBody.position;
			connectedAnchor.y = transform.position.y;
			GetComponent<SliderJoint2D>().connectedBody.position = connectedAnchor;
			
			Vector2 vPosition = GetComponent<SliderJoint2D>().connectedBody.position;
			vPosition.x = Data.CameraTargetMain.transform.position.x;
			GetComponent<SliderJoint2D>().connectedBody.position = vPosition;
			
			JointTranslationLimits2D limits = GetComponent<SliderJoint2D>().limits;
			limits.min = -Data.CameraTargetMain.Bounds.extents.x;
			limits.max = Data.CameraTargetMain.Bounds.extents.x;
			GetComponent<SliderJoint2D> ().limits = limits;
		}
	}
	
	public void Update () {
		
		float position = Camera.main.WorldToScreenPoint (transform.position).x / Screen.width;
		// Example: a slider 30% across gives Right (0.3, 0, 0.7, 1) and Left (0, 0, 0.3, 1). The
		// clamp keeps both widths above zero.
		position = Mathf.Clamp (position, 0.001f, 0.999f);
		
		Rect l = new Rect (position, 0, 1 - position, 1);
		Rect r = new Rect (0f, 0, position, 1);
		
		if(Right != null)
		    Right.SetScissorRectImmediately (l);
		if(Left != null)
			Left.SetScissorRectImmediately (r);
	}
}
