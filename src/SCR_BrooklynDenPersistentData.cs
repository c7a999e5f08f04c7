/*
 * Den persistent data for the brooklyn home, where Save and Load do nothing and Update only runs
 * the base update.
 */
using UnityEngine;

public class SCR_BrooklynDenPersistentData : PersistentData
{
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

	public override void Update()
    {
		base.Update();
                

    }
}
