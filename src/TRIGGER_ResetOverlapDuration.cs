/*
 * Fires the event once the filtered object has overlapped for Duration seconds in total, then
 * resets and waits for a new overlap start.
 */
using UnityEngine;

[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_ResetOverlapDuration : Trigger, IOnPhysicsOverlapEnd, IOnPhysicsOverlapStart {

    [Header("Fires as the specified duration is reached, based on physics overlapping.")] 
    public float Duration = 1f;
	public string FilterByName;
	
	private bool isOverlapping;
	private float total;

	public void OnPhysicsOverlapStart(SCR_InGameObject overlapObject)
	{
		// An empty filter accepts any object.
		if(FilterByName == overlapObject.name || FilterByName == string.Empty)
		{
			isOverlapping = true;
		}
	}

	public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObject)
	{
		if (FilterByName == overlapObject.name || FilterByName == string.Empty)
		{
			// Ending the overlap only pauses accumulation. total is kept, so later overlaps
			// continue from it.
			isOverlapping = false;
		}
	}

	public void FixedUpdate () {
		
		// The check runs before the increment and matches only the one step where total is in
		// [Duration, Duration + fixedDeltaTime). With Duration 1 and a 0.02 step, that is about
		// the 50th overlapping physics step.
		if(total-Duration >= 0 && total-Duration < Time.fixedDeltaTime)
		{
			SendEvent();
			total = 0;
			// Clearing the flag means an object still overlapping does not count again until a new
			// overlap start is reported.
			isOverlapping = false;
			print("fire");
		}

		if(isOverlapping)
		{
			total += Time.fixedDeltaTime;
		}
	}
}
