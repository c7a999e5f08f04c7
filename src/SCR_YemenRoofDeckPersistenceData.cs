/*
 * Registers under the home name yemen. Its Save and Load do nothing.
 */
using UnityEngine;

public class SCR_YemenRoofDeckPersistenceData : PersistentData
{

	public override string GetHomeName ()
	{
		return "yemen";
	}


	protected override void Save () {
	}

	protected override void Load () {
	}
}
