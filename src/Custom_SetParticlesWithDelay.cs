/*
 * Plays or stops a particle system delay seconds after each event.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Custom_SetParticlesWithDelay : ActionEvent {
	public ParticleSystem Target;
	public bool SetTo = true;
	public float delay = 1f;
	
	public override void OnEvent()
	{
		StartCoroutine(SetParticlesSystem());
		
	}
	
	IEnumerator SetParticlesSystem()
	{
		yield return new WaitForSeconds(delay);
		
		// SetTo is read when the delay ends, not when the event fired. Each event runs its own
		// delayed call.
		if (SetTo)
		{
			Target.Play();
		}
		else
		{
			Target.Stop();
		}	
		
	}

}
