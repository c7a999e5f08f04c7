/*
 * Delayed direct event that can restart its delay when activated again.
 */
using System.Collections;
using UnityEngine;

public class CUSTOM_DirectEventDelayedAdvanced : ACTION_DirectEventDelayed
{
	public bool ResetWhenActivated = true;

	private IEnumerator timer;

	public override void OnEvent()
	{
		// With ResetWhenActivated, a new activation cancels the pending timer, so only the latest
		// activation fires. Otherwise each activation runs its own timer.
		if (ResetWhenActivated && timer != null)
		{
			StopCoroutine(timer);
		}

		timer = DelayedEvent();
		StartCoroutine(timer);
	}
}
