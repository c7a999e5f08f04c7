/*
 * Plays the pour animation as a loop and stops it chopTime seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class Custom_Anim_Knife: ANIM_PourAnimation {
	
	public float chopTime = 2f;
	
	/// <summary>
	/// Looping keeps the animation running until the coroutine calls Stop.
	/// </summary>
	protected override LegacyAnimType GetAnimType() {
        return LegacyAnimType.Loop;
    }
	
	protected override void OnAnimationStart() {
        StartCoroutine(waitToStop());
    }
	
	private IEnumerator waitToStop(){
        yield return new WaitForSeconds(chopTime);
        Stop();
    }
}
