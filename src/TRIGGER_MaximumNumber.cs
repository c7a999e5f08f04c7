/*
 * Caps the unfired triggers in a group. At Start each instance collects the instances with the
 * same GroupName and sorts them from highest to lowest MaximumNumber. It then activates all but
 * its own MaximumNumber of them, beginning with the highest; e.g. five instances with limit 1
 * activate the first four.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TRIGGER_MaximumNumber : Trigger, IExternalActivatable
{
    public int MaximumNumber = 1;
	public string GroupName;

	private int instanceNumber;

	public void Start()
	{
		MaximumNumber = Mathf.Max(0, MaximumNumber);
		var objects = FindObjectsOfType<TRIGGER_MaximumNumber>();
		var objectList = new List<TRIGGER_MaximumNumber>(objects);
		objectList = objectList.FindAll(a=>a.GroupName == GroupName);
		objectList.Sort((TRIGGER_MaximumNumber a, TRIGGER_MaximumNumber b) => { return b.MaximumNumber - a.MaximumNumber;});
		for (int i = 0; i < objectList.Count - MaximumNumber; i++)
		{
			objectList[i].ExternalActivate();
		}
	}

	public void ExternalActivate()
	{
		SendEvent();
	}
}
