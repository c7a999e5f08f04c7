/*
 * Fires when a laundry item ends up outside the machines. This happens either when a drag ends
 * with no listed machine in the overlap list, or when its physics overlap with the machine that
 * holds it ends. In the second case the item is also taken out of that machine's Contents.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUSTOM_OutsideLaundryMachines : Trigger, IOnDragEnd, IOnPhysicsOverlapEnd
{
	public CUSTOM_LaundryMachine[] Machines;
	public CUSTOM_Laundry Laundry;

	private GameObject overlapping;
	private List<GameObject> _Machines;

	private void Start()
	{
		Laundry = Laundry != null ? Laundry : GetComponent<CUSTOM_Laundry>();

		// Turns the machines into GameObjects so they can be matched directly against the drag-end
		// overlap list.
		_Machines = new List<GameObject>();

		foreach(var m in Machines)
		{
			_Machines.Add(m.gameObject);
		}
	}

	public void OnDragEnd(List<GameObject> overlap)
	{
		// Find returns null when no machine is in the list, which fires the event.
		overlapping = overlap.Find(o => _Machines.Contains(o));
		if(overlapping == null)
		{
			SendEvent();
		}
	}

	public void OnPhysicsOverlapEnd (SCR_InGameObject overlapObject)
	{
		// Only leaving the machine that holds the item counts; leaving any other machine does
		// nothing.
		if(Laundry.Container != null && overlapObject.gameObject == Laundry.Container.gameObject)
		{
			Laundry.Container.Contents.Remove(Laundry);
			Laundry.Container = null;
			SendEvent();
		}
	}
}
