/*
 * A DoorAction that starts its swing when a pan begins, using only the pan gesture instead of tap
 * and pan-completed.
 */
using UnityEngine;

using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class DoorActionSwipe : DoorAction {
	
	protected override void OnEnable()
	{
		GetComponent<PanGesture>().PanStarted += doorHandler;
	}
	
	protected override void OnDisable()
	{
		GetComponent<PanGesture>().PanStarted -= doorHandler;
	}
}
