/*
 * Bathroom persistent data for the brooklyn home, holding three curtain sprite references; Save
 * and Load do nothing here.
 */
using UnityEngine;

public class SCR_BrooklynBathroomPersistentData : PersistentData
{
	public SpriteRenderer Curtain1;
	public SpriteRenderer Curtaint2;
	public SpriteRenderer Curtain3;
	
	public override string GetHomeName()
	{
		return "brooklyn";
	}
	
	protected override void Save()
	{
	}
	
	protected override void Load()
	{
	}
}
