/*
 * After the base toggle, fires OnReachLast when the index lands on the last Target entry.
 */
using UnityEngine;
using GlobalsExtensions;

public class CUSTOM_ToggleFromListReachLast : ACTION_ToggleFromList
{

	public TRIGGER_OnDirectEvent OnReachLast;

	public override void OnEvent ()
	{
		base.OnEvent ();
		
		if (index == (Target.Length - 1) && OnReachLast != null) {
			OnReachLast.ExternalActivate ();
		}
	}
}
