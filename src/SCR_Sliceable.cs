/*
 * In Awake, spawns a "SlicableTrigger" prefab as a child, pointing its spawn action at
 * SlicedPrefab and its destroy action at this object. In Start, links the prefab's cooked-state
 * copier to this object's toggle list.
 */
using UnityEngine;

public class SCR_Sliceable : MonoBehaviour
{
	public GameObject SlicedPrefab;

	GameObject spawn;
	
	public void Awake()
	{
		spawn = PrefabData.InstantiatePrefab("SlicableTrigger", transform);
		spawn.GetComponent<ACTION_SpawnPrefab>().Spawn = SlicedPrefab;
		spawn.GetComponent<ACTION_Destroy>().Target = gameObject;
	}
	public void Start()
	{
		// Done in Start, not Awake, so a toggle list added by another component's Awake, as
		// SCR_Fillable does, is already there.
		spawn.GetComponent<CUSTOM_CopyCookedState>().Source = GetComponent<ACTION_ToggleFromList>();
	}
}
