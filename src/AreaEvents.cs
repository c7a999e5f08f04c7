/*
 * Two triggers whose public methods, meant for wiring from inspector events or from other scripts,
 * fire the inherited SendEvent with no checks.
 */
using UnityEngine;

[AddComponentMenu("TRIGGER ⁂/ TRIGGER_External ⁂")]
public class TRIGGER_External : Trigger
{
	public void _TRIGGER_ExternalA() // All starting with A are meant to be called by unity events in the menu.
	{
		SendEvent();
	}

    public void ACTIVATE() // this is in all caps so it doesn't get called by accident.
    {
        SendEvent();
    }

}

[AddComponentMenu("TRIGGER ⁂/ TRIGGER_ExternalB ⁂")]
public class TRIGGER_ExternalB : Trigger
{
    public void _TRIGGER_ExternalB()
    {
        SendEvent();
    }
}
