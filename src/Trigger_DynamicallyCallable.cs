/*
 * Makes SendEvent public, so other code can fire this trigger directly.
 */
using UnityEngine;

public class Trigger_DynamicallyCallable : Trigger
{
	public void DynamicCall()
	{
		SendEvent();
	}
}
