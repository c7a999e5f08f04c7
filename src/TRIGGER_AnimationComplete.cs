/*
 * Sends the event on every frame in which the Animator's current base-layer state carries the
 * MecanimTrigger tag.
 */
using UnityEngine;

public class TRIGGER_AnimationComplete : Trigger {
	
	public string MecanimTrigger = "OnComplete";
	
	public void Update() {
		Animator animator = GetComponent<Animator>();
		if(animator.GetCurrentAnimatorStateInfo(0).IsTag(MecanimTrigger)) {
			SendEvent();
		}
		
	}
}
