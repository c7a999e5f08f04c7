/*
 * A draggable match that lights the stove through StoveManager only when the manager reports
 * firewood in, then snaps back to originalLocation.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using System;

[System.Serializable]
public class LightMatch : PanToSpecificObject
{
	public StoveManager manager; 
	
	protected override bool IsObjectReady(){
		return manager.isFireWoodIn;
	}
	
	protected override void ObjectInteraction(){
		if ( IsObjectReady() ){
			manager.LightMatch ();
			this.transform.position = originalLocation;
		}
	}
}
