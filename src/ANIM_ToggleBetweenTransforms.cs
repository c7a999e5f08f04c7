/*
 * Moves, rotates and scales an object between a start pose and an end pose, applying its own
 * quadratic easing to the progress. When a run ends in the closing direction, it fires a list of
 * triggers.
 */
using UnityEngine;
using GlobalsExtensions;

public class ANIM_ToggleBetweenTransforms : InterruptibleToggleAnim
{
	public Transform StartTransform;
	public Transform EndTransform;
	
	public TRIGGER_OnDirectEvent[] OnCloseFinish;
	public bool MoveToStartOnSpawn;

	protected override bool IsEasingEnabled() {
		return false;
	}

	protected override void Awake()
	{
		base.Awake();
		if (StartTransform == null)
			StartTransform = transform;
		if (EndTransform == null)
			EndTransform = transform;

		// An endpoint left as this object is replaced by a new sibling filled through
		// CopyTransformValues. That endpoint then stays where this object stood at Awake, even
		// after this object moves.
		if (StartTransform == transform) {
			Transform beginTransform = new GameObject().transform;
			beginTransform.name = "Anim Begin (Generated)";
			beginTransform.transform.parent = transform.parent;
			beginTransform.CopyTransformValues(transform);
			StartTransform = beginTransform;
		}
		if (EndTransform == transform) {
			Transform endTransform = new GameObject().transform;
			endTransform.name = "Anim End (Generated)";
			endTransform.transform.parent = transform.parent;
			endTransform.CopyTransformValues(transform);
			EndTransform = endTransform;
		}

		if (MoveToStartOnSpawn) {
			AnimationTick(0);
		}
	}


	float EaseInOutQuad (float t) {
        // Ease in and out: 0.25 maps to 0.125, 0.5 to 0.5 and 0.75 to 0.875, while 0 and 1 are
        // unchanged.
        t /= 0.5f;
        if (t < 1) return 0.5f*t*t;
        t--;
        return -0.5f * (t*(t-2) - 1);
    }
	public override void AnimationTick(float t)
	{
		//Easing
		t = EaseInOutQuad (t);


		// Position and rotation blend in world space, while scale blends the endpoints' local
		// scales.
		Animate.transform.position = Vector3.Lerp(StartTransform.transform.position, EndTransform.transform.position , t);
		Animate.transform.rotation = Quaternion.Lerp(StartTransform.transform.rotation, EndTransform.transform.rotation, t);
		Animate.transform.localScale = Vector3.Lerp(StartTransform.transform.localScale, EndTransform.transform.localScale , t);
		
	}

	protected override void OnAnimationStart()
	{
	}

	protected override void OnAnimationFinish()
	{
		if (!State.GetDirection ())
			OnCloseFinish.ForEach (a => {
				a.ExternalActivate();
			});
	}
}
