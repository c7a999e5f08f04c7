using UnityEngine;

/// <summary>
/// Fires whenever the object is enabled, usually at the start.
/// </summary>
public class TRIGGER_OnEnable : Trigger 
{
	public void OnEnable()
	{
		SendEvent();
	}
}
