/*
 * Counts clicks down from delay and sends the event on every delay-th click. With delay 3, the
 * third click sends the event and the count resets.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InteractObject))]
public class CUSTOM_ClickDelay: Trigger, IOnClick {
	
	public int delay = 1;
	private int originalDelay;
	
	void Start() {
		originalDelay = delay;
	}
	
	public void OnClick() {
		if((delay-=1) == 0) {
			SendEvent();
			delay = originalDelay;
		}
	}
}
