/*
 * Rotates its object once around the Z axis as the animation value advances, and logs when the
 * toggle-type animation starts and finishes.
 */
using UnityEngine;
using TouchScript.Gestures;

public class NewAnimTest : NewAnim
{

	public bool EasingEnabled = true;

	public NewAnimTest()
	{
		
	}

	protected override AnimType GetAnimType() { return new AnimType_Toggle(); }

	public override void AnimTick(float t)
	{
		// Maps t linearly to degrees, so t = 0.5 gives 180.
		transform.eulerAngles = new Vector3(0f, 0f, t * 360f);
	}

	public override void OnAnimStart()
	{
		print("on anim start");
	}

	public override void OnAnimFinish()
	{
		print("on anim finish");
	}

}
