/*
 * Sends its event when a drag ends over an object whose name contains FilterByName, or at any drag
 * end when the filter is empty; with CanOnlyFireOnce set, it fires only once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PRE-REQ: Collider2D
/// </summary>
[RequireComponent(typeof(SCR_InGameObject))]
public class TRIGGER_OnDragEnd : Trigger, IOnDragEnd
{
	public string FilterByName;
	public bool CanOnlyFireOnce;

	private bool hasFired;

	public void OnDragEnd(List<GameObject> overlap)
	{
		if(FilterByName == string.Empty || overlap.Find(a=>a.name.Contains(FilterByName)) != null)
		{
			if( ! CanOnlyFireOnce || (CanOnlyFireOnce && ! hasFired))
			{
				hasFired = true;
				SendEvent();
			}
		}
	}
}
