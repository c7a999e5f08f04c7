/*
 * Switches between named menu objects. The last-awoken instance is kept statically, and Set shows
 * every menu whose name matches case-insensitively and hides the rest. It does nothing when no
 * instance exists.
 */
using System;
using System.Globalization;
using UnityEngine;

public class CONTENT_MenuManager : MonoBehaviour
{
	
	#region  Monobehaviour...
	[Serializable]
	public class Data
	{
		public string name;
		public GameObject target;
	}
	
	
	public static CONTENT_MenuManager instance;
	public Data[] menus;
	public void Awake()
	{
		instance = this;
	}
	public void SetMenu( string target)
	{
		foreach (var menu in menus) menu.target.SetActive( string.Compare( menu.name, target, true, CultureInfo.InvariantCulture) == 0);
	}
	#endregion
	
	
	
	#region  Static...
	
	public static void Set( string target)
	{
		if ( instance) instance.SetMenu( target);
	}
	#endregion
}
