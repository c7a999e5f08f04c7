/*
 * Events alternate between activating firstEvent and secondEvent, each after Delay seconds. The
 * toggle flips at once, so two quick events schedule both triggers, first one and then the other.
 */
using UnityEngine;
using System.Collections;

public class Custom_SendAlternateDirectEvents: ActionEvent {
	
	public float Delay = 1f;
	
	public TRIGGER_OnDirectEvent firstEvent;
	public TRIGGER_OnDirectEvent secondEvent;
	
	private bool toggle = false;
	public override void OnEvent() {
		if(toggle == false) {
			StartCoroutine(delayedFirstEvent());
		} else {
			StartCoroutine(delayedSecondEvent());
		}
		toggle = !toggle;
	}
	
	public IEnumerator delayedFirstEvent() {
		yield return new WaitForSeconds(Delay);
		firstEvent.ExternalActivate();
	}

    public IEnumerator delayedSecondEvent()
    {
        yield return new WaitForSeconds(Delay);
        secondEvent.ExternalActivate();
    }
}
