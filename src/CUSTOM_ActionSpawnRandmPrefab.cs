/*
 * On each event, sets Spawn to a random Randomize entry and then runs the base spawn action.
 */
using UnityEngine;
using GlobalsExtensions;


public class CUSTOM_ActionSpawnRandmPrefab : ACTION_SpawnPrefab
{

	public GameObject[] Randomize;

	public override void OnEvent ()
	{

		selectRandom ();
	
		base.OnEvent ();
	}

	private void selectRandom ()
	{

		Spawn = Randomize.RandomlySelectValue ();

	}


}
