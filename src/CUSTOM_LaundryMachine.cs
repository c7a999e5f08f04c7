/*
 * Runs a timed wash. StartCycle needs the door closed and no cycle running; it hides the door,
 * applies ApplyState to every item in Contents, then fires OnCycleStart. FixedUpdate spins the
 * contents around the machine until CycleLength seconds have passed. FinishCycle then shows the
 * door and fires OnCycleEnd. The laundry trigger components fill Contents and read doorOpen.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUSTOM_LaundryMachine : MonoBehaviour
{
	/// <summary>
	/// Degrees per second. At a 0.02 s fixed step this is 10 degrees per step.
	/// </summary>
	const float ROTATION_SPEED = 500f;

	public CUSTOM_Laundry.LaundryState ApplyState;

	public float CycleLength;

	public ANIM_DoorOpenableArea Door;
	public TRIGGER_OnDirectEvent[] OnCycleStart;
	public TRIGGER_OnDirectEvent[] OnCycleEnd;
	
	public Collider2D Damper;

	[HideInInspector]
	public bool doorOpen;
	private bool cycleActive;
	private float cycleDuration;

	[HideInInspector]
	public List<CUSTOM_Laundry> Contents = new List<CUSTOM_Laundry>();

	private void Start()
	{
		// With no door, doorOpen starts true, so a cycle can only start after ToggleDoorOpen
		// closes it.
		if(!Door)
		{
			doorOpen = true;
		}
	}

	private void StartCycle()
	{
		if(!doorOpen && !cycleActive)
		{
			cycleActive = true;
			cycleDuration = 0;

			if(Door)
			{
				Door.gameObject.SetActive(false);
			}

			// The state is applied when the cycle starts, so the laundry changes at once, not when
			// the spin ends.
			ApplyStateToContents();

			foreach(var e in OnCycleStart)
			{
				e.ExternalActivate();
			}
		}
	}

	private void FixedUpdate()
	{
		if(cycleActive)
		{
			cycleDuration += Time.fixedDeltaTime;

			// Rotate contents
			foreach(var co in Contents)
			{
				co.transform.RotateAround(transform.position, Vector3.forward, ROTATION_SPEED * Time.fixedDeltaTime);
			}

			// Finished
			if(cycleDuration >= CycleLength)
			{
				FinishCycle();
			}
		}
	}
	
	private void FinishCycle()
	{
		cycleActive = false;

		if(Door)
		{
			Door.gameObject.SetActive(true);
		}

		foreach(var e in OnCycleEnd)
		{
			e.ExternalActivate();
		}
	}

	public void ApplyStateToContents()
	{
		Contents.ForEach(a => a.SetState(ApplyState));
	}

	public void ToggleDoorOpen()
	{
		doorOpen = !doorOpen;
	}
}
