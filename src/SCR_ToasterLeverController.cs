/*
 * Moves a lever graphic down as objects press into this area. Each frame it takes the highest
 * collider bottom among the overlapping objects and clamps it to at most MaxYMove below the
 * starting height. It eases the graphic toward that point and fires OnLeverDown once each time the
 * press passes 92% of the travel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GlobalsExtensions;

public class SCR_ToasterLeverController : PhysicsArea
{
	public GameObject TargetGraphic;
	
	public List<SCR_InGameObject> Overlapping = new List<SCR_InGameObject>();
	public TRIGGER_OnDirectEvent[] OnLeverDown;
	public float MaxYMove = 0.6f;
	public const float OnLeverDownThreshold = 0.92f;
	
	float initalY, lerpY, lastT;
	
	public void Start()
	{
		initalY = TargetGraphic.transform.position.y;
		lerpY = initalY;
	}
	public void Update()
	{
		// Starting at float.MinValue makes Max choose the highest collider bottom. With nothing
		// overlapping, the target is the resting height.
		float yPosAverage = Overlapping.Count > 0 ? float.MinValue : initalY;
		
		foreach (SCR_InGameObject IGObj in Overlapping)
			yPosAverage = Mathf.Max(yPosAverage, IGObj.GetComponent<Collider2D>().bounds.min.y);
		
		// With a starting height of 2 and MaxYMove 0.6, a bottom at 1.3 clamps to 1.4.
		yPosAverage = Mathf.Clamp(yPosAverage, initalY - MaxYMove, initalY);
		// Keeps 60% of last frame's position and moves 40% of the way to the target each frame.
		lerpY = Mathf.Lerp(yPosAverage, lerpY, 0.6f);
		
		// Uses the target, not the eased position. A target 0.558 below the start gives t of 0.93.
		float t = Mathf.Abs((yPosAverage - initalY) / MaxYMove);
		
		// Fires only on the frame t crosses the threshold. t must drop back to 0.92 or below
		// before it can fire again.
		if (t > OnLeverDownThreshold && lastT <= OnLeverDownThreshold)
			OnLeverDown.ForEach(a => a.ExternalActivate());
		
		lastT = t;
		
		TargetGraphic.transform.SetPositionY(lerpY);
	}
	
	protected override void OverlapStart(SCR_InGameObject overlapObject)
	{
		// Ignores duplicates, so each object is counted only once.
		if (Overlapping.Contains(overlapObject))
			return;
		
		Overlapping.Add(overlapObject);
	}
	protected override void OverlapEnd(SCR_InGameObject overlapObject)
	{
		Overlapping.Remove(overlapObject);
	}
}
