using UnityEngine;

/// <summary>
/// Trigger empty is empty because the trigger is already a behaviour. Used for Event Listeners
/// </summary>
public class TRIGGER_Empty : Trigger 
{

}
