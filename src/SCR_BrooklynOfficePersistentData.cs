/*
 * Gives the home name "brooklyn" for this office; its own Save and Load overrides are empty.
 */
using UnityEngine;
using GlobalsExtensions;

public class SCR_BrooklynOfficePersistentData : PersistentData
{
	public override string GetHomeName()
	{
		return "brooklyn";
	}

	protected override void Save() {}
	protected override void Load() {}
}
