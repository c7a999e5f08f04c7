using UnityEngine;
using System.Collections.Generic;
using GlobalsExtensions;

public class CUSTOM_EnterLaundryMachine : Trigger, IOnDragEnd, IOnPhysicsOverlapStart
{
	public CUSTOM_LaundryMachine Machine;
	public CUSTOM_Laundry Laundry;
	
	bool overlapping;

	private void Start()
	{
		Laundry = Laundry != null ? Laundry : GetComponent<CUSTOM_Laundry>();
	}

	public void OnDragEnd(List<GameObject> overlap)
	{
		// If the laundry was in the washing machine when this item was picked up..
		if(Laundry.Container == Machine)
		{
			Machine.Contents.Remove(Laundry);
			Laundry.Container = null;
		}
	}

	public void OnPhysicsOverlapStart (SCR_InGameObject overlapObject)
	{
		// If we entered the machine through the open door..
		if(Laundry.Container != Machine && overlapObject.gameObject == Machine.gameObject && Machine.doorOpen)
		{
			Machine.Contents.Add(Laundry);
			Laundry.Container = Machine;
			SendEvent();
		}
	}
}
