/*
 * Adds up the time Target is active in the hierarchy; the count pauses while it is inactive. It
 * sends the event once the time passes Duration. If OnlyTriggerOnce is false, it restarts and
 * fires again every Duration seconds of active time.
 */
using UnityEngine;

public class TRIGGER_EnabledForDuration : Trigger
{
	public GameObject Target;

	public float Duration = 4;
	public bool OnlyTriggerOnce = true;
	
	protected float CurrentTime;
	protected bool Triggered;

	public void Awake()
	{
		// With no Target set, the timer tracks this object.
		if(Target == null)
		Target = gameObject;
	}
	
	public void Update()
	{
		if(Target.gameObject.activeInHierarchy)
		{
			CurrentTime += Time.deltaTime;
		}
		
		if(CurrentTime > Duration && !Triggered)
		{
			Triggered = true;
			SendEvent();
			
			if(!OnlyTriggerOnce)
				ResetTime();
		}
	}

	public void ResetTime()
	{
		CurrentTime = 0;
		Triggered = false;
	}
}
